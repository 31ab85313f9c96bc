/*
 * Checks whether a URL answers with an HTTP status below 400 by sending one request with a
 * 15-second timeout. GetStatusCode maps any failure that carries no response to BadRequest, so an
 * unreachable or malformed URL counts as not existing.
 */
using System.Net;



namespace ixmeren.controls.helpview
{
    public class HttpStatus
    {

        public static bool CheckExists(string url)
        {
            // Clearing the default proxy affects the whole process: every later WebRequest in the
            // application also goes without a proxy unless one is set again.
            WebRequest.DefaultWebProxy = null;
            int status = (int)GetStatusCode(url);
            // Example: 200 or 304 gives true, while 404, 500 and the BadRequest fallback (400)
            // give false.
            return (status < 400);
        }


        private static System.Net.HttpStatusCode GetStatusCode(string url)
        {
            HttpWebResponse res = null;

            try
            {
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
                //タイムアウト値を設定
                req.Timeout = 15000;
                res = (HttpWebResponse)req.GetResponse();
                return res.StatusCode;

            }
            catch(WebException e)
            {
                res = (HttpWebResponse)e.Response;
                return res == null ? HttpStatusCode.BadRequest : res.StatusCode;
            }
            catch
            {
                return HttpStatusCode.BadRequest;
            }
            finally
            {
                if (res != null)
                { 
                    res.Close();
                }
            }
        
        
        }



    }
}
