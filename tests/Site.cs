/*
 * Wraps one HttpClient whose default handler keeps its own cookies and follows redirects, so a
 * session lasts across calls on one Site. Get and Post throw on a status that is not a success.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace NDV.Tests
{
    /// <summary>The running site at NDV_URL, as one visitor with their own cookies.</summary>
    public class Site
    {
        /// <summary>
        /// If NDV_URL is unset, the site is taken to be on the local port 8080.
        /// </summary>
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
            // The fields come as name, value pairs, so ("a", "1", "b", "2") sends a=1 and b=2. An
            // odd count throws at fields[i + 1].
            for (int i = 0; i < fields.Length; i += 2) form.Add(new KeyValuePair<string, string>(fields[i], fields[i + 1]));
            var response = await client.PostAsync(path, new FormUrlEncodedContent(form));
            response.EnsureSuccessStatusCode();
            // After redirects, RequestMessage is the last request made, so this is the path the
            // visitor ended on.
            return (await response.Content.ReadAsStringAsync(), response.RequestMessage.RequestUri.AbsolutePath);
        }

        /// <summary>Registers a new user, who is then signed in; returns the e-mail.</summary>
        public async Task<string> Register(string firstName, string password = "secret")
        {
            // A fresh Guid makes each e-mail unique, so registering never collides with an earlier
            // user.
            string email = Guid.NewGuid().ToString("N") + "@example.pk";
            await Post("/Home/GetRegistered", "fname", firstName, "lname", "Khan", "email", email, "phone", "0300-1234567",
                "pswd", password, "cnic", "35202-1234567-1", "job", "Teacher", "loc", "Lahore");
            return email;
        }
    }
}
