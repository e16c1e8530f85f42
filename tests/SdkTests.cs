/*
 * Checks the SDK wrapper classes by what they print to the captured console output. This covers
 * SELRETECCapsule's ad, analytics and Facebook calls, the HTTPS user-data upload of
 * SELRETECAnalytics through a local proxy, and the mail and privacy pages. Init must come first,
 * since ShowInterstitial answers false until it has run.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using GoogleMobileAds.Mediation;
using UnityEngine;
using Xunit;

public class SdkTests : SceneTest
{
    [Fact]
    public void InitSetsUpAdsAndFacebookAndSendsTheInitEvent()
    {
        SELRETECCapsule.Instance.Init(scene.appData);

        string printed = output.ToString();
        Assert.Contains("MobileAds.Initialize example-admob-app", printed);
        Assert.Contains("BannerView.LoadAd example-banner", printed);
        Assert.Contains("FB.ActivateApp", printed);
        Assert.Contains("Analytics.CustomEvent SELRETEC Init 1000000001", printed);
        Assert.Contains("FirebaseAnalytics.LogEvent SELRETEC Init 1000000001", printed);
    }

    [Fact]
    public void AdsShowAndHideThroughTheCapsule()
    {
        SELRETECCapsule capsule = SELRETECCapsule.Instance;
        Assert.False(capsule.ShowInterstitial());

        capsule.Init(scene.appData);
        capsule.ShowBanner();
        capsule.HideBanner();
        Assert.True(capsule.ShowInterstitial());
        capsule.ShowRewardBasedVideo("example-rewarded");

        string printed = output.ToString();
        Assert.Contains("BannerView.Show example-banner", printed);
        Assert.Contains("BannerView.Hide example-banner", printed);
        Assert.Contains("InterstitialAd.Show example-interstitial", printed);
        Assert.Contains("RewardBasedVideoAd.LoadAd example-rewarded", printed);
        Assert.Contains("RewardBasedVideoAd.Show", printed);
    }

    [Fact]
    public void EventsReachAnalyticsFirebaseAndFacebook()
    {
        SELRETECCapsule.Instance.SendEvent("Level");
        SELRETECCapsule.Instance.SendEvent("Level", "score", "10");
        new SELRETECFacebook().SendEvent("Level", "score", "10");

        string printed = output.ToString();
        // Carriage returns are stripped so the newline check holds with either line ending. A bare
        // event name prints with nothing after it.
        Assert.Contains("Analytics.CustomEvent Level\n", printed.Replace("\r", ""));
        Assert.Contains("FirebaseAnalytics.LogEvent Level\n", printed.Replace("\r", ""));
        Assert.Contains("Analytics.CustomEvent Level score=10", printed);
        Assert.Contains("FirebaseAnalytics.LogEvent Level score=10", printed);
        // The Facebook wrapper maps the event name, key and value onto the tutorial-completion
        // event's content id, description and success fields.
        Assert.Contains("FB.LogAppEvent fb_mobile_tutorial_completion fb_content_id=Level fb_description=score fb_success=10", printed);
    }

    [Fact]
    public void UserDataIsPostedOverTlsAndAnHttpErrorStopsTheQueue()
    {
        // The proxy opens the tunnel and ends TLS itself, with a certificate the test trusts.
        var certificateRequest = new CertificateRequest("CN=selretec.example", RSA.Create(2048), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        // The subject alternative name lets TLS host-name checks accept the certificate. It is put
        // in the current user's root store so the client's validation trusts it, and it is removed
        // again in the finally block.
        var names = new SubjectAlternativeNameBuilder();
        names.AddDnsName("selretec.example");
        certificateRequest.CertificateExtensions.Add(names.Build());
        using X509Certificate2 certificate = certificateRequest.CreateSelfSigned(System.DateTimeOffset.Now.AddDays(-1), System.DateTimeOffset.Now.AddDays(1));
        using var trusted = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
        trusted.Open(OpenFlags.ReadWrite);
        trusted.Add(X509CertificateLoader.LoadCertificate(certificate.RawData));
        // Port 0 lets the system pick a free port, which is read back from LocalEndpoint to build
        // the proxy address.
        var proxy = new TcpListener(IPAddress.Loopback, 0);
        proxy.Start();
        var received = new List<string>();
        int status = 200;
        // The proxy runs on a background task, one connection at a time. It reads the plain
        // CONNECT header up to the blank line and answers 200 to open the tunnel. It then acts as
        // TLS server on the same socket and reads the inner request.
        Task.Run(async () =>
        {
            while (true)
            {
                using TcpClient client = await proxy.AcceptTcpClientAsync();
                var reader = new StreamReader(client.GetStream());
                string request = "", line;
                while ((line = reader.ReadLine()) != "") request += line + "\n";
                client.GetStream().Write("HTTP/1.1 200 OK\r\nContent-Length: 0\r\n\r\n"u8);
                using var tls = new SslStream(client.GetStream());
                tls.AuthenticateAsServer(certificate);
                reader = new StreamReader(tls);
                int length = 0;
                while ((line = reader.ReadLine()) != "")
                {
                    request += line + "\n";
                    // "Content-Length:" is 15 characters long, so the substring holds the number
                    // with a leading space, which int.Parse accepts.
                    if (line.StartsWith("Content-Length:")) length = int.Parse(line.Substring(15));
                }
                var body = new char[length];
                reader.ReadBlock(body, 0, length);
                // The list is locked because both the proxy task and the test thread touch it.
                lock (received) received.Add(request + new string(body));
                // The closure captures status, so setting it to 500 later changes the answer to
                // the next request.
                tls.Write(System.Text.Encoding.ASCII.GetBytes($"HTTP/1.1 {status} X\r\nContent-Length: 0\r\nConnection: close\r\n\r\n"));
            }
        });
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)proxy.LocalEndpoint).Port);
        try
        {
            SELRETECAnalytics.Instance.SendUserData();
            // These asserts need SendUserData to have finished its request by the time the call
            // returns.
            Assert.Single(received);
            Assert.StartsWith("CONNECT selretec.example:443", received[0]);
            Assert.Contains("POST /selretec/analytics_userdata.php", received[0]);
            Assert.Contains("name=\"UserID\"\r\n\r\n" + SystemInfo.deviceUniqueIdentifier + "\r\n", received[0]);
            Assert.Contains("name=\"AppID\"\r\n\r\n" + Application.identifier + "\r\n", received[0]);
            Assert.Contains("name=\"AppVersion\"\r\n\r\n" + Application.version + "\r\n", received[0]);
            Assert.Contains("Form upload complete!", output.ToString());

            status = 500;
            SELRETECAnalytics.Instance.userDataQueue.Enqueue(new SELRETEC_Analytics_UserData { userID = "queued" });
            SELRETECAnalytics.Instance.SendUserData();
            Assert.Equal(2, received.Count);
            Assert.Contains("queued", received[1]);
            // After the 500 answer, the queued record is still in the queue.
            Assert.Single(SELRETECAnalytics.Instance.userDataQueue);
            Assert.Contains("HTTP/1.1 500", output.ToString());
        }
        finally
        {
            // The proxy setting, the listener and the trusted certificate are undone even when an
            // assert fails, since each would otherwise outlast the test.
            HttpClient.DefaultProxy = new WebProxy();
            proxy.Stop();
            trusted.Remove(certificate);
        }
    }

    [Fact]
    public void FeedbackMailAndPrivacyPageAreOpened()
    {
        var page = new GameObject("Page");
        page.AddComponent<SendEmail>().EmailUs();
        page.AddComponent<PrivacyPolicy>().GoToPrivacyPolicy();

        string printed = output.ToString();
        Assert.Contains("Application.OpenURL mailto:support@mail.example?subject=FEEDBACK%2FSUGGESTION&body=Please%20Enter%20your%20message%20here%0A", printed);
        // WebUtility.UrlEncode writes spaces as '+', so they become %20 to match the mail link,
        // which must hold no '+' at all.
        Assert.Contains(WebUtility.UrlEncode("OS: " + SystemInfo.operatingSystem).Replace("+", "%20"), printed);
        Assert.Contains("Version%3A%20" + WebUtility.UrlEncode(Application.version), printed);
        Assert.DoesNotContain("+", printed);
        Assert.Contains("Application.OpenURL http://game-studio.example/privacypolicy.html", printed);
    }

    [Fact]
    public void NoUnityAdsClientOffAndroidAndIos()
    {
        // The factory answers null on a platform that is neither Android nor iOS, as here.
        Assert.Null(UnityAdsClientFactory.UnityAdsInstance());
    }
}
