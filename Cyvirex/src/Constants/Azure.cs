/*
 * Holds the base address and the per-operation API keys and endpoint names for calls to Azure
 * Functions. Every member is an expression-bodied property, so each read returns its value anew.
 */
using System;

namespace Cyvirex.Constants
{
	public static class Azure
	{
		/// <summary>
		/// Reads AZURE_FUNCTIONS_URL on every access and falls back to a fixed address when it is
		/// unset; a value that is set but malformed makes the Uri constructor throw.
		/// </summary>
		public static Uri AzureFunctionsEndpointUrl => new Uri(Environment.GetEnvironmentVariable("AZURE_FUNCTIONS_URL") ?? "https://functions.example");

		public static string BuyInAppPurchaseForUserApiKey => "<BUY_IN_APP_PURCHASE_API_KEY>";
		public static string ConsumeInAppPurchaseForUserKey => "<CONSUME_IN_APP_PURCHASE_API_KEY>";
		public static string GetPurchasedInAppPurchasesForUserKey => "<GET_PURCHASED_IN_APP_PURCHASES_API_KEY>";

		public static string PostEventDataApiKey => "<POST_EVENT_DATA_API_KEY>";
		public static string PostEventDataEndpoint => "PostEventData";

		public static string PostFeedbackDataApiKey => "<POST_FEEDBACK_DATA_API_KEY>";
		public static string PostFeedbackDataEndpoint => "PostFeedbackData";

		public static string PostStartDataApiKey => "<POST_START_DATA_API_KEY>";
		public static string PostStartDataEndpoint => "PostStartData";

		public static string RegisterCrashApiKey => "<REGISTER_CRASH_API_KEY>";
		public static string RegisterCrashEndpoint => "RegisterCrash";
	}
}
