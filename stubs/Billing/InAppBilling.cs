// Stand-in for the app store's in-app billing: no payment is ever taken, so every purchase answers
// unpaid. Only a test's own call may set answerPaid; nothing in the game or its host sets it.
using System;

public static class InAppBilling
{
	public static bool answerPaid;

	/// <summary>Asks the store for productId and answers (paid, productId).</summary>
	public static void Purchase(string productId, Action<bool, string> onFinished)
	{
		Console.WriteLine("[billing] " + productId + (answerPaid ? " paid" : " unpaid"));
		onFinished(answerPaid, productId);
	}
}
