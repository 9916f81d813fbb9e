/*
 * Validates an integer entry against a range and, when it fails, tells the user through an alert
 * popup that quotes a suggested default. Defaults come from DefaultValuesDictionary keyed by entry
 * id, which must be filled before CheckValueAsync is called with isValidated false.
 */
using Cyvirex.Services.NavigationServices;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Cyvirex.Services.EntryValidationServices
{
    public class EntryValidationService
    {
        private readonly NavigationService _navigationService;

        public EntryValidationService(NavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        public Dictionary<string, object> DefaultValuesDictionary { get; set; }

        /// <summary>
        /// Passing isValidated true skips all checks and returns true. Otherwise the default is
        /// looked up first, so a missing dictionary or key throws even for a value that would pass,
        /// and zero is treated as no value entered. Example: minVal 1, maxVal 10, currentVal 12
        /// shows the range alert and yields false, while currentVal 5 yields true.
        /// </summary>
        public Task<bool> CheckValueAsync(bool isValidated, string entryId, int minVal, int maxVal, int currentVal, string entryName)
        {
            if (!isValidated)
            {
                var defaultValue = GetDefaultValue(entryId);

                if (currentVal == 0)
                {
                    _navigationService.ShowAlertPopupAsync(entryName, "Please enter a value", "OK", "");
                    return Task.FromResult(false);
                }
                else if (currentVal < minVal || currentVal > maxVal)
                {
                    _navigationService.ShowAlertPopupAsync(entryName, "The value is outside of the range. " + $"Please enter a value between {minVal} and {maxVal}. Suggested value is {defaultValue}", "OK", "");
                    return Task.FromResult(false);
                }
                else
                {
                    return Task.FromResult(true);
                }
            }
            else
            {
                return Task.FromResult(true);
            }
        }

        private object GetDefaultValue(string entryId)
        {
            if (DefaultValuesDictionary == null)
            {
                throw new NullReferenceException("DefaultValuesDictionary is null. Please add a value first using Cyvirex.Extensions.SetDefaultValues" +
                    " before using Cyvirex.Services.EntryValidationServices.EntryValidationService.CheckValueAsync()");
            }

            if (DefaultValuesDictionary.TryGetValue(entryId, out object value))
            {
                return value;
            }

            throw new KeyNotFoundException("Key " + entryId + " not found on DefaultValuesDictionary. Please add a key value pairs first using Cyvirex.Extensions.SetDefaultValues");
        }
    }
}
