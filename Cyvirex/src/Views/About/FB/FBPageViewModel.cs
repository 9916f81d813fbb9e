/*
 * Holds the feedback form's state and sends it. Typing a message sets MessageText, whose setter
 * recomputes IsRightLinkDisabled, the flag the page binds to its Submit link; pressing Submit runs
 * SubmitFeedback through SubmitBtnCmd. SubmitFeedback checks any email against a pattern, passes
 * name, email and message to the log service, shows a confirmation worded by network state, then
 * clears the three fields, which disables Submit again.
 */
using System;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Essentials;
using Cyvirex.Helpers.Command;
using Cyvirex.Services.HttpServices;
using Cyvirex.Services.LogServices;
using Cyvirex.ViewModels.Base;

namespace Cyvirex.Views.About.FB;

public class FBPageViewModel : BaseViewModel
{
    #region Tasks & Services

    private readonly HttpService _httpService;
    private readonly LogService _logService;

    #endregion

    #region Constructors

    public FBPageViewModel(HttpService httpService, LogService logService)
    {
        _httpService = httpService;
        _logService = logService;

        // Created once here and bound by the page to its right link, so tapping Submit runs
        // SubmitFeedback.
        SubmitBtnCmd = new AsyncSingleCommand(SubmitFeedback);

        NameHeader = "Name (Optional)";
        EmailHeader = "Email (Optional)";
        MessageHeader = "Message";
    }

    #endregion

    #region Tasks & Methods

    /// <summary>
    /// Holds the result of the most recent email check.
    /// </summary>
    bool _isValid;

    private const string emailRegex =
            @"^(?("")("".+?(?<!\\)""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$";

    /// <summary>
    /// Runs in a fixed order: the disabled guard, the email check, logging, the alert, then
    /// clearing. Each early return leaves every field as typed so the user can correct it and send
    /// again.
    /// </summary>
    public async Task SubmitFeedback()
    {
        // Re-checks the flag the link is bound to, so a call made while the message is null, empty
        // or whitespace does nothing.
        if (IsRightLinkDisabled)
        {
            return;
        }

        // Email is optional: null or empty skips the check, but a value of spaces only is still
        // matched and fails.
        if (!string.IsNullOrEmpty(EmailText))
        {
            // The 250 ms limit bounds matching time; a match that runs past it throws
            // RegexMatchTimeoutException rather than returning a result.
            _isValid = Regex.IsMatch(EmailText, emailRegex, RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250));

            if (!_isValid)
            {
                await NavigationService.ShowAlertPopupAsync(heading: "Invalid Email",
                    message: "Please enter a valid email address",
                    acceptText: "OK");

                // Set after the invalid-email alert is dismissed, just before returning without
                // logging anything.
                IsBackArrowVisible = true;

                return;
            }
        }

        // Offline, the logging service queues the feedback and the longer message says so.
        await _logService.LogFeedback(NameText, EmailText, MessageText, 0);

        // Only full Internet access counts as online; constrained, local or unknown access all get
        // the longer offline wording.
        if (Connectivity.NetworkAccess == NetworkAccess.Internet)
        {
            await NavigationService.ShowAlertPopupAsync(heading: "Feedback Submitted",
                message:
                "Thank you for contacting us.\n\nWe will do our best to address your question, issue or suggestion.",
                acceptText: "OK");
        }
        else
        {
            await NavigationService.ShowAlertPopupAsync(heading: "Feedback Submitted",
                message:
                "Thank you for contacting us.\n\nWe will do our best to address your question, issue or suggestion.\n\nAs you currently do not have an internet connection, this message will be sent to us when you are online and next open this application.",
                acceptText: "OK");
        }

        // Assignment runs right to left, so MessageText is cleared first and its setter disables
        // Submit again; fields are cleared only after the alert has been awaited.
        NameText = EmailText = MessageText = "";
    }

    private void MessageTextChanged()
    {
        // Null, empty and whitespace-only messages all disable Submit: "  " gives true, " hi"
        // gives false.
        IsRightLinkDisabled = string.IsNullOrWhiteSpace(MessageText);
    }

    #endregion

    #region Properties

    private IAsyncCommand _submitBtnCmd;

    public IAsyncCommand SubmitBtnCmd
    {
        get => _submitBtnCmd;
        set
        {
            // Assigning the same command instance again raises no change notification.
            if (Equals(_submitBtnCmd, value))
            {
                return;
            }

            _submitBtnCmd = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Starts true to match the initial null message, so Submit is disabled before anything is
    /// typed.
    /// </summary>
    private bool _isRightLinkDisabled = true;

    public bool IsRightLinkDisabled
    {
        get => _isRightLinkDisabled;
        set
        {
            if (_isRightLinkDisabled == value)
            {
                return;
            }

            _isRightLinkDisabled = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// SubmitFeedback sets this true after a rejected email; nothing in this class sets it back to
    /// false.
    /// </summary>
    private bool _isBackArrowVisible;

    public bool IsBackArrowVisible
    {
        get => _isBackArrowVisible;
        set
        {
            if (_isBackArrowVisible == value)
            {
                return;
            }

            _isBackArrowVisible = value;
            OnPropertyChanged();
        }
    }

    private string _nameHeader;

    public string NameHeader
    {
        get => _nameHeader;
        set
        {
            // Ordinal comparison means a change of letter case alone counts as a new value and
            // raises a notification; the other text properties compare the same way.
            if (string.Equals(_nameHeader, value, StringComparison.Ordinal))
            {
                return;
            }

            _nameHeader = value;
            OnPropertyChanged();
        }
    }

    private string _nameText;

    public string NameText
    {
        get => _nameText;
        set
        {
            if (string.Equals(_nameText, value, StringComparison.Ordinal))
            {
                return;
            }

            _nameText = value;
            OnPropertyChanged();
        }
    }

    private string _emailHeader;

    public string EmailHeader
    {
        get => _emailHeader;
        set
        {
            if (string.Equals(_emailHeader, value, StringComparison.Ordinal))
            {
                return;
            }

            _emailHeader = value;
            OnPropertyChanged();
        }
    }

    private string _emailText;

    public string EmailText
    {
        get => _emailText;
        set
        {
            if (string.Equals(_emailText, value, StringComparison.Ordinal))
            {
                return;
            }

            _emailText = value;
            OnPropertyChanged();
        }
    }

    private string _messageHeader;

    public string MessageHeader
    {
        get => _messageHeader;
        set
        {
            if (string.Equals(_messageHeader, value, StringComparison.Ordinal))
            {
                return;
            }

            _messageHeader = value;
            OnPropertyChanged();
        }
    }

    private string _messageText;

    public string MessageText
    {
        get => _messageText;
        set
        {
            if (string.Equals(_messageText, value, StringComparison.Ordinal))
            {
                return;
            }

            _messageText = value;
            // MessageTextChanged runs before this property's notification, so IsRightLinkDisabled
            // is already current when listeners see the new text.
            MessageTextChanged();
            OnPropertyChanged();
        }
    }

    #endregion

}
