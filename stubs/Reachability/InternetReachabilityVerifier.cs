// Stand-in for the InternetReachabilityVerifier plugin. It checks no network: status is what the
// host sets, verified unless it sets otherwise.
public class InternetReachabilityVerifier
{
	public enum Status
	{
		Offline,
		NetVerified
	}

	private static InternetReachabilityVerifier s_instance = new InternetReachabilityVerifier();

	public static InternetReachabilityVerifier Instance
	{
		get { return s_instance; }
	}

	public Status status { get; set; } = Status.NetVerified;
}
