using UnityEngine;

// Lives on the GameManager object and tells the game whether the network can be reached.
public class InternetChecker : Singleton<InternetChecker>
{
	public void CheckInternetConnectivity()
	{
		bool reachable = Application.internetReachability != NetworkReachability.NotReachable;
		GameManager.Instance.internetIsAvailable = reachable;
		GameManager.Instance.isCheckingInternet = reachable;
		Debug.Log("Internet Available: " + reachable);
	}
}
