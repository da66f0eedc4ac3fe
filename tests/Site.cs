using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace NDV.Tests
{
    /// <summary>The running site at NDV_URL, as one visitor with their own cookies.</summary>
    public class Site
    {
        readonly HttpClient client = new HttpClient { BaseAddress = new Uri(Environment.GetEnvironmentVariable("NDV_URL") ?? "http://127.0.0.1:8080/") };

        public async Task<string> Get(string path)
        {
            var response = await client.GetAsync(path);
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsStringAsync();
        }

        public async Task<(string Page, string Url)> Post(string path, params string[] fields)
        {
            var form = new List<KeyValuePair<string, string>>();
            for (int i = 0; i < fields.Length; i += 2) form.Add(new KeyValuePair<string, string>(fields[i], fields[i + 1]));
            var response = await client.PostAsync(path, new FormUrlEncodedContent(form));
            response.EnsureSuccessStatusCode();
            return (await response.Content.ReadAsStringAsync(), response.RequestMessage.RequestUri.AbsolutePath);
        }
    }
}
