/*
 * Holds named icon keys as static string properties, one per icon, each returning a string equal
 * to its own member name. Being expression-bodied getters, they return the same literal on every
 * read and cannot be assigned. Because name and value match, renaming a member without its string,
 * or the string without its member, makes the two differ.
 */
namespace Cyvirex.Constants
{
  /// <summary>
  /// All members are static, so instances of this class carry no data of their own.
  /// </summary>
  public class IconSources
  {
    /// <summary>
    /// The value repeats the member name exactly, including case.
    /// </summary>
    public static string Adaptive => "Adaptive";
    /// <summary>
    /// Inside this class, the simple name Application means this property, so any type of that name
    /// needs qualifying here.
    /// </summary>
    public static string Application => "Application";
    public static string BuryRelated => "BuryRelated";
    public static string But => "But";
    public static string CardOptions => "CardOptions";
    public static string CardSelect => "CardSelect";
    public static string CardViews => "CardViews";
    public static string Concept => "Concept";
    public static string Day => "Day";
    public static string Decks => "Decks";
    public static string DeductPoints => "DeductPoints";
    public static string Dictionary => "Dictionary";
    public static string EasyBonus => "EasyBonus";
    public static string EasyInterval => "EasyInterval";
    public static string Experimental => "Experimental";
    public static string Faq => "Faq";
    public static string Feedback => "Feedback";
    public static string FontSize => "FontSize";
    public static string GearIconNew => "GearIconNew";
    public static string GraduatingInterval => "GraduatingInterval";
    public static string Home => "Home";
    public static string IncreaseContrast => "IncreaseContrast";
    public static string IntervalModifier => "IntervalModifier";
    public static string Introduction => "Introduction";
    public static string Language => "Language";
    public static string LeechAction => "LeechAction";
    public static string LeechThreshold => "LeechThreshold";
    public static string MaxEnglishWords => "MaxEnglishWords";
    public static string MaxIntervalDays => "MaxIntervalDays";
    public static string MaxPerDay => "MaxPerDay";
    public static string MinIntervalDays => "MinIntervalDays";
    public static string Month => "Month";
    public static string NewLapseInterval => "NewLapseInterval";
    public static string Order => "Order";
    public static string PassFail => "PassFail";
    public static string PhraseMeaning => "PhraseMeaning";
    public static string PhraseVisible => "PhraseVisible";
    public static string Points => "Points";
    public static string PresentationOrder => "PresentationOrder";
    public static string PrivacyPolicy => "PrivacyPolicy";
    public static string QuizResults => "QuizResults";
    public static string Repeat => "Repeat";
    /// <summary>
    /// Likewise, Resources inside this class resolves to this property rather than to any type or
    /// member of that name elsewhere.
    /// </summary>
    public static string Resources => "Resources";
    public static string ReviewApp => "ReviewApp";
    public static string Scope => "Scope";
    public static string ScreenTime => "ScreenTime";
    public static string Settings => "Settings";
    public static string Speech => "Speech";
    public static string StartingEase => "StartingEase";
    public static string StatusBar => "StatusBar";
    public static string StepMin => "StepMin";
    public static string Study => "Study";
    public static string TermsAndConditions => "TermsAndConditions";
    public static string ThemeColour => "ThemeColour";
    public static string Threshold => "Threshold";
    public static string ThresholdPoints => "ThresholdPoints";
    public static string Timer => "Timer";
    public static string Week => "Week";
    public static string Year => "Year";
  }
}
