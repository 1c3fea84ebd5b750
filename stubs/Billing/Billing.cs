// Stand-in for the phone carrier's billing service: answers unpaid; only a test's own call may make it pay.
// The answer comes on the next frame, like the SDK's callback.
public static class BillingService {
	public static bool PayForTests;

	public static void Pay(string code, System.Action<bool> answer) {
		bool paid = PayForTests;
		UnityEngine.Debug.Log("Billing: " + code + (paid ? " paid" : " unpaid"));
		Loom.QueueOnMainThread(() => answer(paid));
	}
}
