// Stands in for Microsoft.AppCenter.Crashes: errors are kept in a local record, nothing is sent.
using System;
using System.Collections.Generic;

namespace Microsoft.AppCenter.Crashes
{
    public class ErrorAttachmentLog { }

    public static class Crashes
    {
        static readonly List<(Exception exception, IDictionary<string, string> properties)> errors = new List<(Exception, IDictionary<string, string>)>();

        /// <summary>The errors tracked since the process started.</summary>
        public static IReadOnlyList<(Exception exception, IDictionary<string, string> properties)> TrackedErrors => errors;

        public static void TrackError(Exception exception, IDictionary<string, string> properties = null, params ErrorAttachmentLog[] attachments)
        {
            lock (errors) errors.Add((exception, properties));
        }
    }
}
