/*
 * Sends JSON payloads to remote endpoints by POSTing to /api/{path} with the key in the code query
 * parameter, and keeps an offline queue of OfflineTracking rows for when there is no internet.
 * PostDataToAzure is the entry point. Online, it first replays the queued rows, deleting each one
 * that is accepted, then posts the new item; offline, it queues the item under a type name.
 * Non-success responses and thrown errors become Crash records that are themselves posted or
 * queued. Database1Service is resolved on the first PostDataToAzure call, so the public queue
 * methods need that call to have happened first.
 */
using Cyvirex.Constants;
using Cyvirex.Services.BaseDbServices;
using Cyvirex.Services.CrashServices;
using Cyvirex.Services.LogServices;
using Cyvirex.Tables.DB1;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Essentials.Interfaces;
using static Cyvirex.DependencyInjection.Startup;

namespace Cyvirex.Services.HttpServices
{
    public partial class HttpService
    {
        private readonly HttpClient _httpClient;
        private readonly IConnectivity _connectivity;
        private Database1Service _database1Service;

        public HttpService(IConnectivity connectivity, HttpClient httpClient)
        {
            _connectivity = connectivity;
            _httpClient = httpClient;
        }

        /// <summary>
        /// Returns an empty string on every path that completes, whether it posted, queued or
        /// caught an error; the response body from ReallyPostDataToAzure is not passed on.
        /// </summary>
        public async Task<string> PostDataToAzure(string apiPath, string inputData, string apiKey)
        {
            try
            {
                if (_database1Service == null)
                {
                    _database1Service = GetService<Database1Service>();
                }

                if (_connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                    var offlineData = GetOfflineData();

                    if (offlineData.Any())
                    {
                        foreach (var item in offlineData)
                        {
                            // Any stored type other than these throws here, which lands in the
                            // catch below and skips both the delete and the new post.
                            var apiPathOffline = item.SerializedType switch
                            {
                                "LogStart" => Azure.PostStartDataEndpoint,
                                "LogEvent" => Azure.PostEventDataEndpoint,
                                "LogFeedback" => Azure.PostFeedbackDataEndpoint,
                                "Crash" => Azure.RegisterCrashEndpoint,
                                _ => throw new ArgumentException("Invalid API key for " + item.SerializedType),
                            };

                            var apiKeyOffline = item.SerializedType switch
                            {
                                "LogStart" => Azure.PostStartDataApiKey,
                                "LogEvent" => Azure.PostEventDataApiKey,
                                "LogFeedback" => Azure.PostFeedbackDataApiKey,
                                "Crash" => Azure.RegisterCrashApiKey,
                                _ => throw new ArgumentException("Invalid API key for " + item.SerializedType),
                            };

                            // Each row leaves the queue once it is delivered; a refused row stays
                            // queued, and rows queued meanwhile are kept.
                            if (await ReallyPostDataToAzure(apiPathOffline, item.SerializedItem, apiKeyOffline).ConfigureAwait(false) != "Failure")
                                DeleteOfflineData(item);
                        }

                        // Posted only after the loop, so the new item goes out after every older
                        // queued row has had one attempt. A refused new item is not queued itself;
                        // only the crash row that ReallyPostDataToAzure adds describes the
                        // refusal.
                        await ReallyPostDataToAzure(apiPath, inputData, apiKey).ConfigureAwait(false);
                    }
                    else
                    {
                        await ReallyPostDataToAzure(apiPath, inputData, apiKey).ConfigureAwait(false);
                    }
                }
                else
                {
                    // Maps only these paths; any other path throws and is recorded as a crash.
                    var localTable = apiPath switch
                    {
                        "PostStartData" => "LogStart",
                        "PostEventData" => "LogEvent",
                        "PostFeedbackData" => "LogFeedback",
                        "RegisterCrash" => "Crash",
                        _ => throw new ArgumentException("Invalid local database mapping for " + apiPath),
                    };

                    AddOfflineData(localTable, inputData);
                }

                return string.Empty;
            }
            catch (Exception ex)
            {
                // Location appends the stack trace to a fixed label, so the trace appears in both
                // ExStackTrace and Location.
                var crash = new Crash
                {
                    Count = 0,
                    ExMessage = ex.Message,
                    ExStackTrace = ex.StackTrace,
                    Index = 0,
                    Location = "HttpService.Methods.cs:PostDataToAzure " + ex.StackTrace,
                    S1 = ""
                };
                var jsonCrash = SerializeBaseClass(crash);

                if (_connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                    // If this post fails too, the report is queued like an offline one.
                    try
                    {
                        await ReallyPostDataToAzure(Azure.RegisterCrashEndpoint, jsonCrash, Azure.RegisterCrashApiKey);
                    }
                    catch (Exception)
                    {
                        AddOfflineData("Crash", jsonCrash);
                    }
                }
                else
                {
                    AddOfflineData("Crash", jsonCrash);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Builds a Crash from the caller's values and the exception, then routes it through
        /// PostDataToAzure so it takes the same online or queued path as log items.
        /// </summary>
        public async Task PostCrashDataToAzure(string location, Exception ex, int count = 0, int index = 0, string s1 = "")
        {
            var crash = new Crash
            {
                Count = count,
                ExMessage = ex.Message,
                ExStackTrace = ex.StackTrace,
                Index = index,
                Location = location,
                S1 = s1
            };

            var json = JsonConvert.SerializeObject(crash);

            await PostDataToAzure(Azure.RegisterCrashEndpoint, json, Azure.RegisterCrashApiKey).ConfigureAwait(false);
        }

        public async Task<bool> PostLogItem(LogBase logBase)
        {
            // The type name is found by passing ToString's result to Type.GetType, which relies on
            // ToString yielding a type name Type.GetType can resolve. Example: a LogFeedback
            // instance selects the feedback endpoint and key, while any other type throws
            // ArgumentException here, before anything is posted or queued.
            var (apiPath, apiKey) = Type.GetType(logBase.ToString()).Name switch
            {
                "LogStart" => (Azure.PostStartDataEndpoint, Azure.PostStartDataApiKey),
                "LogEvent" => (Azure.PostEventDataEndpoint, Azure.PostEventDataApiKey),
                "LogFeedback" => (Azure.PostFeedbackDataEndpoint, Azure.PostFeedbackDataApiKey),
                _ => throw new ArgumentException("Cannot determine the api path and api key for " + Type.GetType(logBase.ToString()).Name)
            };

            await PostDataToAzure(apiPath, SerializeBaseClass(logBase), apiKey).ConfigureAwait(false);

            // True is returned once PostDataToAzure completes, whether the item was sent, queued
            // or reported as a crash.
            return true;
        }

        private async Task<string> ReallyPostDataToAzure(string apiPath, string inputData, string apiKey)
        {
            var content = new StringContent(inputData, Encoding.UTF8, "application/json");
            // Exceptions from PostAsync, such as a dropped connection, are not caught here and
            // reach the caller; only a received response goes through the try block below.
            var response = await _httpClient.PostAsync("/api/" + apiPath + "?code=" + apiKey, content).ConfigureAwait(false);

            try
            {
                // Success returns the response body. Any other status queues a Crash row
                // describing the status code and reason phrase and returns the sentinel "Failure",
                // which the replay loop checks before deleting a row.
                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                }
                else
                {
                    var crash = new Crash
                    {
                        Count = 0,
                        ExMessage = (int)response.StatusCode + " " + response.ReasonPhrase,
                        ExStackTrace = "HttpService.Methods.cs:ReallyPostDataToAzure",
                        Index = 0,
                        Location = "HttpService.Methods.cs:ReallyPostDataToAzure",
                        S1 = ""
                    };

                    var json = SerializeBaseClass(crash);

                    AddOfflineData("Crash", json);
                    return "Failure";
                }
            }
            finally
            {
                if (response != null)
                {
                    response.Dispose();
                }
            }
        }

        /// <summary>
        /// JsonConvert.SerializeObject takes the value as object and serializes its runtime type,
        /// so a LogBase argument still includes the properties of its concrete subclass.
        /// </summary>
        public static string SerializeBaseClass<T>(T item) => JsonConvert.SerializeObject(item);
    }

    public partial class HttpService
    {
        /// <summary>
        /// Reads the queued rows through Database1Service; throws if PostDataToAzure has not yet
        /// resolved that service.
        /// </summary>
        public IEnumerable<OfflineTracking> GetOfflineData() => _database1Service.Find<OfflineTracking>();

        /// <summary>
        /// SerializedType holds the label (LogStart, LogEvent, LogFeedback or Crash) that the
        /// replay loop maps back to an endpoint and key; any other label makes replay throw.
        /// </summary>
        public void AddOfflineData(string serializedType, string serializedItem)
        {
            var row = new OfflineTracking
            {
                SerializedItem = serializedItem,
                SerializedType = serializedType
            };

            _database1Service.Insert(row);
        }

        /// <summary>
        /// Takes one delivered row out of the queue.
        /// </summary>
        public void DeleteOfflineData(OfflineTracking row) => _database1Service.Delete(row);
    }
}
