/*
 * Drives the audio guide panel against a local HTTP server that serves one page. Before any link
 * is followed, the panel shows its error view. A link shows the loading view, then the page in the
 * web view. Each close steps back one view until the panel itself goes.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

public class AudioGuideTests : AppTest
{
    [Fact]
    public void GuideShowsErrorOrThePageAndClosesBackThroughItsHistory()
    {
        // Port 0 lets the system pick a free port, and the listener is stopped so that
        // HttpListener can bind that port.
        var socket = new TcpListener(IPAddress.Loopback, 0);
        socket.Start();
        string url = "http://127.0.0.1:" + ((IPEndPoint)socket.LocalEndpoint).Port + "/";
        socket.Stop();
        using var server = new HttpListener();
        server.Prefixes.Add(url);
        server.Start();
        Task.Run(() =>
        {
            while (server.IsListening)
            {
                var response = server.GetContext().Response;
                response.OutputStream.Write(Encoding.UTF8.GetBytes("<html>guide</html>"));
                response.Close();
            }
        });
        Run("click BtnAudioGuide", "wait 1");
        Assert.Equal(1, Count("PanelAudioGuide(Clone)/Error"));
        Assert.Equal(0, Count("PanelAudioGuide(Clone)/Loding"));
        Assert.False(Get("Panel/UniWebView").GetComponent<UniWebView>().shown);
        Run("link " + url);
        Assert.Equal(1, Count("PanelAudioGuide(Clone)/Loding"));
        Run("wait 1");
        Assert.Equal(0, Count("PanelAudioGuide(Clone)/Error"));
        Assert.True(Get("Panel/UniWebView").GetComponent<UniWebView>().shown);
        Assert.Contains("加载网页完成！" + url, Output);
        Run("click PanelAudioGuide(Clone)/Panel/BtnClose", "wait 1");
        Assert.Equal(1, Count("PanelAudioGuide(Clone)/Error"));
        Run("click PanelAudioGuide(Clone)/Panel/BtnClose", "wait 0.1");
        Assert.Equal(0, Count("PanelAudioGuide(Clone)"));
        // Escape removes a panel that has just followed a link, with no close clicks.
        Run("click BtnAudioGuide", "wait 0.5", "link " + url, "key Escape");
        Assert.Equal(0, Count("PanelAudioGuide(Clone)"));
    }
}
