/*
 * Holds one integer request code and three string keys as static read-only properties. Each
 * returns the same fixed value on every read.
 */
namespace Cyvirex.Constants
{
  public class InAppBillingConstants
  {
    public static int AccountChooserIntentRequestCode => 14344;
    public static string ObfuscatedAccountId => "ObfuscatedAccountId";
    public static string OnChooseAccount => "OnChooseAccount";
    public static string OnSignOut => "OnSignOut";
  }
}
