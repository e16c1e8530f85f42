// Stand-in for Unity's audio mixer, web requests and analytics (UnityEngine.Audio,
// UnityEngine.Networking, UnityEngine.Analytics). Web requests are sent for real through
// HttpClient, which honours the standard proxy setting; the rest prints what it would do.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine.Audio
{
    public class AudioMixerSnapshot : Object
    {
        public void TransitionTo(float timeToReach) =>
            Console.WriteLine(FormattableString.Invariant($"AudioMixerSnapshot {name} transition over {timeToReach}s"));
    }
}

namespace UnityEngine.Networking
{
    public interface IMultipartFormSection
    {
        string sectionName { get; }
        byte[] sectionData { get; }
    }

    public class MultipartFormDataSection : IMultipartFormSection
    {
        public string sectionName { get; }
        public byte[] sectionData { get; }

        public MultipartFormDataSection(string name, string data)
        {
            sectionName = name;
            sectionData = Encoding.UTF8.GetBytes(data);
        }
    }

    public class AsyncOperation { }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest : IDisposable
    {
        HttpRequestMessage request;
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public string error { get; private set; }

        public static UnityWebRequest Post(string uri, List<IMultipartFormSection> multipartFormSections)
        {
            var form = new MultipartFormDataContent();
            foreach (IMultipartFormSection section in multipartFormSections)
                form.Add(new ByteArrayContent(section.sectionData), "\"" + section.sectionName + "\"");
            return new UnityWebRequest { request = new HttpRequestMessage(HttpMethod.Post, uri) { Content = form } };
        }

        /// <summary>Sends the request and waits for the answer, so the operation is done on return.</summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            try
            {
                using var client = new HttpClient();
                // Only HttpRequestException is caught, so a timeout throws out of SendWebRequest;
                // Unity reports a timeout through error instead.
                HttpResponseMessage response = client.Send(request);
                isHttpError = (int)response.StatusCode >= 400;
                error = isHttpError ? "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase : null;
            }
            catch (HttpRequestException e)
            {
                isNetworkError = true;
                error = e.Message;
            }
            return new UnityWebRequestAsyncOperation();
        }

        public void Dispose() => request.Dispose();
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName) => CustomEvent(customEventName, new Dictionary<string, object>());

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Console.WriteLine("Analytics.CustomEvent " + customEventName + string.Concat(eventData.Select(p => $" {p.Key}={p.Value}")));
            // Always Ok here; Unity's analytics can also answer with failure results such as
            // NotInitialized.
            return AnalyticsResult.Ok;
        }
    }
}
