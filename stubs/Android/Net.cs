// Stand-in for Xamarin.Android's HTTP handler (Xamarin.Android.Net.AndroidClientHandler): the
// device counts the requests in flight, so that it knows when the app is waiting for the network.
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Android.App;

namespace Xamarin.Android.Net
{
    public partial class AndroidClientHandler : HttpClientHandler
    {
        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            Device.RequestStarted();
            try
            {
                return await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
            }
            finally
            {
                Device.RequestEnded();
            }
        }
    }
}
