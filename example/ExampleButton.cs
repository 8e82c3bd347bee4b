using UnityEngine;

// A button the example's scene wires to a method, as an NGUI button's onClick list would be.
public class ExampleButton : MonoBehaviour
{
	public string target;
	public string method;
	public string[] args = new string[0];

	void OnClick()
	{
		Host.Call(target, method, args);
	}
}
