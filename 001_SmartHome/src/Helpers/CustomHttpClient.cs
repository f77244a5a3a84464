/*
 * Lazily creates one shared HttpClient. Its handler is resolved from the MvvmCross container on
 * first access and is disposed along with the client.
 */
using System.Net.Http;
using MvvmCross.Platform;
using SmartHome.Services.Helper;

namespace SmartHome.Helpers
{
	public sealed class CustomHttpClient : HttpClient
	{
		static CustomHttpClient _client;
		public static CustomHttpClient Instance
		{
			get
			{
				_client = _client ?? new CustomHttpClient();
				return _client;
			}
		}

		private CustomHttpClient() : base(Mvx.Resolve<IHttpClientHelper>().MessageHandler, true)
		{
			
		}
	}
}
