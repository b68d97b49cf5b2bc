/*
 * Sends a JSON POST and gets the answer back as a string, then either turns it into a
 * RemoteResult<T> or throws it away. The server address is read from settings on every call, so a
 * changed setting applies to the next request. A failed status throws, using the Message from a
 * JSON error body when there is one.
 */
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Selvolia.Mobile.Common.Core.DataAccess.Remote
{
    /// <summary>
    /// JSON over HTTP: POST {server}/{route} with the body as JSON, the server's address being
    /// the setting named by the constructor. A failed status throws with the server's message.
    /// </summary>
    public class RemoteClient
    {
        /// <summary>
        /// One HttpClient shared by every instance.
        /// </summary>
        private static readonly HttpClient http = new HttpClient();
        private readonly string urlSettingKey;

        public RemoteClient(string _urlSettingKey)
        {
            urlSettingKey = _urlSettingKey;
        }

        public async Task<RemoteResult<T>> GetItem<T>(string _route, object _body)
        {
            return JsonConvert.DeserializeObject<RemoteResult<T>>(await Post(_route, _body));
        }

        public async Task GetResult(string _route, object _body)
        {
            await Post(_route, _body);
        }

        private async Task<string> Post(string _route, object _body)
        {
            // Trimming avoids a double slash: "srv/api/" and the route "pull" give "srv/api/pull".
            string url = SettingsStore.Get<string>(urlSettingKey).TrimEnd('/') + "/" + _route;
            using (var content = new StringContent(JsonConvert.SerializeObject(_body), Encoding.UTF8, "application/json"))
            using (var response = await http.PostAsync(url, content))
            {
                // Read before the status check so that an error body can supply the message.
                string answer = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode)
                {
                    // A body that starts with "{" is parsed for its Message, and anything else is
                    // used as it is. With no message left, the text falls back to the code and
                    // reason, such as "500 Internal Server Error". The status code goes on the
                    // exception either way.
                    string message = answer.TrimStart().StartsWith("{") ? JsonConvert.DeserializeObject<RemoteResult<object>>(answer).Message : answer;
                    throw new HttpRequestException(string.IsNullOrEmpty(message) ? $"{(int)response.StatusCode} {response.ReasonPhrase}" : message, null, response.StatusCode);
                }
                return answer;
            }
        }
    }
}
