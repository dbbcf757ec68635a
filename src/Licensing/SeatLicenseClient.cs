/*
 * Talks to a seat-licensing web service over an injected HttpClient. It lists the features
 * available for a hardware id, reserves a seat for a set of features, refreshes or releases a
 * reservation token, and reads per-feature seat status for a license. Every POST goes through
 * PostAsync, which runs the request inside HttpRetryPolicy and checks the status; ReadBodyAsync
 * then reads the body wherever a response is needed. Requests are serialized with one shared
 * camelCase settings object. Each public call times itself with a Stopwatch and logs the outcome
 * before rethrowing, or, for the status query, wrapping the error.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.Common;
using PrideZa.Diagnostics;
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace Licensing
{
	internal class SeatLicenseClient : IAccountApiWebServiceClient
	{
		public SeatLicenseClient(HttpClient httpClient)
		{
			this.httpClient = httpClient;
		}

		/// <summary>
		/// Sends one POST under HttpRetryPolicy and returns the response of the attempt that
		/// finished without throwing. Any failure left after the policy gives up propagates to the
		/// caller.
		/// </summary>
		private async Task<HttpResponseMessage> PostAsync(string url, StringContent content, string hardwareId, CancellationToken cancellationToken)
		{
			Uri baseAddress = httpClient.BaseAddress;
			// The full address is built only for the log lines. The request itself passes the
			// relative url, which HttpClient resolves against BaseAddress. If BaseAddress is null,
			// the concatenation yields just the relative url.
			string requestUri = string.Concat(baseAddress?.ToString(), url);
			logger.LogInformation(ResourceStrings.Get(16950), new object[]
			{
				ResourceStrings.Get(17120),
				requestUri,
				hardwareId
			});
			HttpResponseMessage response = null;
			await HttpRetryPolicy.ExecuteAsync(async () =>
			{
				// Each attempt overwrites the captured response, so the value returned below
				// belongs to the last attempt.
				response = await httpClient.PostAsync(url, content, cancellationToken);
				logger.LogInformation(ResourceStrings.Get(35245), new object[]
				{
					(int)response.StatusCode,
					response.StatusCode,
					response.ReasonPhrase,
					ResourceStrings.Get(17120),
					requestUri,
					hardwareId,
					response.GetRequestId()
				});
				// This check runs inside the retried delegate, so a non-success status becomes an
				// exception that the retry policy can see.
				await response.EnsureSuccessStatusCodeAsync();
			});
			return response;
		}

		private async Task<string> ReadBodyAsync(HttpResponseMessage response)
		{
			string text = await response.Content.ReadAsStringAsync();
			// A null body is turned into an InvalidOperationException. Callers never deserialize a
			// missing body.
			if (text == null)
			{
				logger.LogInformation(ResourceStrings.Get(15639), new object[]
				{
					response.GetRequestId()
				});
				throw new InvalidOperationException(ResourceStrings.Get(15799));
			}
			logger.LogDebug(string.Format(ResourceStrings.Get(15876), text.Length), new object[]
			{
				response.GetRequestId()
			});
			return text;
		}

		public async Task<List<IFeatureSeatStatus>> GetAllAvailableFeaturesSeatStatus(string licenseId)
		{
			Stopwatch stopwatch = Stopwatch.StartNew();
			try
			{
				// Unlike the POST calls, this GET bypasses PostAsync, so it has no retry policy
				// and no per-request logging.
				HttpResponseMessage httpResponseMessage = await httpClient.GetAsync(string.Concat(ResourceStrings.Get(16032), licenseId));
				httpResponseMessage.EnsureSuccessStatusCode();
				string body = await httpResponseMessage.Content.ReadAsStringAsync();
				// The features come from one named property of the root JSON object. If that
				// property is absent, the indexer yields null and the call fails inside this try
				// block.
				List<FeatureSeatStatus> list = JObject.Parse(body)[ResourceStrings.Get(16067)].ToObject<List<FeatureSeatStatus>>();
				stopwatch.Stop();
				logger.LogInformation(string.Format(ResourceStrings.Get(16084), list.Count(), string.Join(ResourceStrings.Get(104), list)), new object[]
				{
					stopwatch.ElapsedMilliseconds
				});
				return list.Cast<IFeatureSeatStatus>().ToList();
			}
			catch (Exception ex)
			{
				stopwatch.Stop();
				logger.LogError(ResourceStrings.Get(16209), ex, new object[]
				{
					stopwatch.ElapsedMilliseconds
				});
				// Every failure, including a non-success status, reaches the caller wrapped in an
				// AggregateException rather than rethrown as is.
				throw new AggregateException(ex);
			}
		}

		public async Task<List<IFeature>> GetAvailableFeaturesAsync(string hardwareId, CancellationToken cancellationToken)
		{
			logger.LogInformation(ResourceStrings.Get(16330), new object[]
			{
				hardwareId
			});
			Stopwatch stopwatch = Stopwatch.StartNew();
			try
			{
				Dictionary<string, string> dictionary = new Dictionary<string, string>();
				dictionary.Add(ResourceStrings.Get(16451), hardwareId);
				// The dictionary key is sent exactly as written, because jsonSettings turns off
				// camel-casing for dictionary keys.
				StringContent requestContent = new StringContent(JsonConvert.SerializeObject(dictionary, jsonSettings), Encoding.UTF8, ResourceStrings.Get(16472));
				HttpResponseMessage httpResponseMessage = await PostAsync(ResourceStrings.Get(16505), requestContent, hardwareId, cancellationToken);
				string body = await ReadBodyAsync(httpResponseMessage);
				stopwatch.Stop();
				// A body that is the JSON literal null deserializes to a null array, which the
				// following check rejects.
				string[] array = JsonConvert.DeserializeObject<string[]>(body);
				if (array == null)
				{
					logger.LogInformation(ResourceStrings.Get(16550), new object[]
					{
						httpResponseMessage.GetRequestId()
					});
					throw new InvalidOperationException(ResourceStrings.Get(16742));
				}
				logger.LogInformation(string.Format(ResourceStrings.Get(16084), array.Length, string.Join(ResourceStrings.Get(104), array)), new object[]
				{
					stopwatch.ElapsedMilliseconds
				});
				// Names that ParseFeature cannot map become null and are dropped. For a response
				// of two names where only the first is a FeatureId member, the list holds one
				// feature.
				return array.Select(ParseFeature).Where(feature => feature != null).ToList();
			}
			catch (Exception ex)
			{
				stopwatch.Stop();
				logger.LogError(ResourceStrings.Get(16823), ex, new object[]
				{
					stopwatch.ElapsedMilliseconds
				});
				throw;
			}
		}

		public async Task<SeatToken> ReserveSeatAsync(List<IFeature> requestedFeatures, ProductMajorVersion productVersion, string hardwareId, AnalyticalDataModel analyticsDataModel, CancellationToken cancellationToken)
		{
			// Features that share an Id are sent once. Two requested features with the same Id
			// produce a one-element list.
			List<string> list = requestedFeatures.Select(feature => feature.Id.ToString()).Distinct().ToList();
			string arg = string.Join(ResourceStrings.Get(104), list);
			logger.LogInformation(string.Format(ResourceStrings.Get(18771), arg, productVersion), new object[]
			{
				hardwareId
			});
			Stopwatch stopwatch = Stopwatch.StartNew();
			// Starts empty so the failure log has a value even when the POST throws before any
			// response exists.
			string requestId = string.Empty;
			try
			{
				ReserveSeatRequest obj = new ReserveSeatRequest();
				obj.ProductVersion = productVersion.ToString();
				obj.SeatFeatures = list;
				obj.HardwareId = hardwareId;
				obj.AnalyticsData = analyticsDataModel;
				StringContent requestContent = new StringContent(JsonConvert.SerializeObject(obj, jsonSettings), Encoding.UTF8, ResourceStrings.Get(16472));
				HttpResponseMessage httpResponseMessage = await PostAsync(ResourceStrings.Get(18961), requestContent, hardwareId, cancellationToken);
				requestId = httpResponseMessage.GetRequestId();
				string body = await ReadBodyAsync(httpResponseMessage);
				// Only the reservation token from the response is kept; it is wrapped in a new
				// SeatToken that is returned to the caller.
				SeatToken t = new SeatToken(JsonConvert.DeserializeObject<SeatReservationResponse>(body).ReservationToken);
				stopwatch.Stop();
				logger.LogInformation(ResourceStrings.Get(19004), new object[]
				{
					t.ToString(),
					hardwareId,
					requestId,
					stopwatch.ElapsedMilliseconds
				});
				return t;
			}
			catch (Exception ex)
			{
				stopwatch.Stop();
				logger.LogInformation(ResourceStrings.Get(19292), new object[]
				{
					hardwareId,
					ex.Message,
					requestId,
					stopwatch.ElapsedMilliseconds
				});
				throw;
			}
		}

		/// <summary>
		/// Posts the current reservation token. The response body is never read, so success means
		/// only that PostAsync did not throw.
		/// </summary>
		public async Task ReleaseSeatAsync(SeatToken seatToken, AnalyticalDataModel analyticsDataModel, CancellationToken cancellationToken)
		{
			logger.LogInformation(ResourceStrings.Get(17964), new object[]
			{
				seatToken.HardwareId,
				seatToken.ToString()
			});
			Stopwatch stopwatch = Stopwatch.StartNew();
			string requestId = string.Empty;
			try
			{
				RefreshSeatRequest obj = new RefreshSeatRequest();
				obj.ReservationToken = seatToken.ReservationToken;
				obj.AnalyticsData = analyticsDataModel;
				StringContent content = new StringContent(JsonConvert.SerializeObject(obj, jsonSettings), Encoding.UTF8, ResourceStrings.Get(16472));
				HttpResponseMessage httpResponseMessage = await PostAsync(ResourceStrings.Get(18116), content, seatToken.HardwareId, cancellationToken);
				requestId = httpResponseMessage.GetRequestId();
				stopwatch.Stop();
				logger.LogInformation(ResourceStrings.Get(18159), new object[]
				{
					seatToken.ToString(),
					seatToken.HardwareId,
					requestId,
					stopwatch.ElapsedMilliseconds
				});
			}
			catch (Exception ex)
			{
				stopwatch.Stop();
				logger.LogInformation(ResourceStrings.Get(18439), new object[]
				{
					ex.Message,
					seatToken.HardwareId,
					seatToken.ToString(),
					requestId,
					stopwatch.ElapsedMilliseconds
				});
				throw;
			}
		}

		/// <summary>
		/// Posts the current token and returns a new SeatToken built from the token in the
		/// response. The caller should use the returned token from then on.
		/// </summary>
		public async Task<SeatToken> RefreshSeatAsync(SeatToken seatToken, AnalyticalDataModel analyticsDataModel, CancellationToken cancellationToken)
		{
			logger.LogInformation(ResourceStrings.Get(17129), new object[]
			{
				seatToken.HardwareId,
				seatToken.ToString()
			});
			Stopwatch stopwatch = Stopwatch.StartNew();
			string requestId = string.Empty;
			try
			{
				ReleaseSeatRequest obj = new ReleaseSeatRequest();
				obj.ReservationToken = seatToken.ReservationToken;
				obj.AnalyticsData = analyticsDataModel;
				StringContent content = new StringContent(JsonConvert.SerializeObject(obj, jsonSettings), Encoding.UTF8, ResourceStrings.Get(16472));
				HttpResponseMessage httpResponseMessage = await PostAsync(ResourceStrings.Get(17283), content, seatToken.HardwareId, cancellationToken);
				requestId = httpResponseMessage.GetRequestId();
				string body = await ReadBodyAsync(httpResponseMessage);
				SeatToken t = new SeatToken(JsonConvert.DeserializeObject<SeatReservationResponse>(body).ReservationToken);
				stopwatch.Stop();
				logger.LogInformation(ResourceStrings.Get(17326), new object[]
				{
					t.ToString(),
					seatToken.HardwareId,
					requestId,
					stopwatch.ElapsedMilliseconds
				});
				return t;
			}
			catch (Exception ex)
			{
				stopwatch.Stop();
				logger.LogInformation(ResourceStrings.Get(17650), new object[]
				{
					seatToken.ToString(),
					seatToken.HardwareId,
					ex.Message,
					requestId,
					stopwatch.ElapsedMilliseconds
				});
				throw;
			}
		}

		/// <summary>
		/// Enum.Parse here is case-sensitive and also accepts numeric strings, so "3" yields
		/// (FeatureId)3 even if no member has that value. Text that is not a member name or a
		/// number is logged as a warning and returns null.
		/// </summary>
		private static IFeature ParseFeature(string featureName)
		{
			IFeature result;
			try
			{
				result = new Feature((FeatureId)Enum.Parse(typeof(FeatureId), featureName));
			}
			catch (Exception exception)
			{
				logger.LogWarning(string.Concat(ResourceStrings.Get(15578), featureName, ResourceStrings.Get(534)), exception);
				result = null;
			}
			return result;
		}

		private static readonly IIdeaLogger logger = LogFactory.CreateLogger(ResourceStrings.Get(109), LoggerCreationOptions.Normal);

		private readonly HttpClient httpClient;

		/// <summary>
		/// Request properties are serialized in camelCase, so ProductVersion becomes
		/// productVersion, while dictionary keys keep their exact spelling.
		/// </summary>
		private static readonly JsonSerializerSettings jsonSettings = new JsonSerializerSettings
		{
			ContractResolver = new DefaultContractResolver
			{
				NamingStrategy = new CamelCaseNamingStrategy
				{
					ProcessDictionaryKeys = false
				}
			}
		};

		/// <summary>
		/// Body for the reserve call. SeatFeatures carries the de-duplicated feature Id strings.
		/// </summary>
		private class ReserveSeatRequest
		{
			public string ProductVersion { get; set; }

			public List<string> SeatFeatures { get; set; }

			public string HardwareId { get; set; }

			public AnalyticalDataModel AnalyticsData { get; set; }
		}

		private class ReleaseSeatRequest
		{
			public string ReservationToken { get; set; }

			public AnalyticalDataModel AnalyticsData { get; set; }
		}

		private class RefreshSeatRequest
		{
			public string ReservationToken { get; set; }

			public AnalyticalDataModel AnalyticsData { get; set; }
		}

		/// <summary>
		/// Shape shared by the reserve and refresh responses; only the reservation token is read.
		/// </summary>
		private class SeatReservationResponse
		{
			public string ReservationToken { get; set; }
		}
	}
}
