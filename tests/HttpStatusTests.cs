/*
 * Checks HttpStatus.CheckExists against a local HttpListener that answers 200 for /ok and 404 for
 * any other path. /ok counts as existing and /missing does not. Once the listener stops, the same
 * /ok URL reports false.
 */
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

using ixmeren.controls.helpview;
using Xunit;

namespace red_horn.Tests
{
    public class HttpStatusTests
    {
        private static int FreePort()
        {
            // Port 0 lets the system choose a free loopback port. The probe stops at once so
            // HttpListener can bind that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        [Fact]
        public void ExistsOnlyForAnAnswerBelow400()
        {
            string root = "http://127.0.0.1:" + FreePort() + "/";
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(root);
            listener.Start();
            Task server = Task.Run(() =>
            {
                // Serves exactly two requests, one for each CheckExists call before Wait, so
                // nothing answers the third call.
                for (int i = 0; i < 2; i++)
                {
                    HttpListenerContext context = listener.GetContext();
                    context.Response.StatusCode = context.Request.Url.AbsolutePath == "/ok" ? 200 : 404;
                    context.Response.Close();
                }
            });

            Assert.True(HttpStatus.CheckExists(root + "ok"));
            Assert.False(HttpStatus.CheckExists(root + "missing"));
            server.Wait(5000);
            listener.Stop();

            Assert.False(HttpStatus.CheckExists(root + "ok"));
        }
    }
}
