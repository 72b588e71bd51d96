// Stand-in for the platform's store, a billing service: nothing is paid for or owned unless a test calls SetPaid(true).
using System;

public static class Billing
{
	static bool paid;
	public static void SetPaid(bool value) => paid = value;
	// Asks the player to pay for a product; true once paid.
	public static bool Buy(string productId) { Console.WriteLine("Billing: " + productId + (paid ? " paid" : " not paid")); return paid; }
	// Whether a product was bought before, as a restore asks.
	public static bool Owns(string productId) => paid;
}
