using System.Globalization;
using UnityEngine;

// A slider's onChange wired to a method that takes the value, as an NGUI slider's onChange list
// would pass UIProgressBar.current.value on.
public class ExampleSlider : MonoBehaviour
{
	public string target;
	public string method;

	void OnValueChange()
	{
		Host.Call(target, method, new string[] { UIProgressBar.current.value.ToString(CultureInfo.InvariantCulture) });
	}
}
