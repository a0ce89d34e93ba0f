// A file uploaded (FileInterface.upload, a coroutine on the main thread) and fetched back at the URL it
// returns; an upload the server can't take reaches onError.
using System.Text;
using System.Threading;
using MelviVex;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class UploadTests : RestRun
    {
        [Fact]
        public void UploadThenFetchAtTheReturnedUrl()
        {
            byte[] plan = Encoding.UTF8.GetBytes("{\"walls\":[1,2,3]}");
            string url = null, error = null;
            // The upload runs as a coroutine, so its callbacks fire only while frames advance; the
            // loop runs up to 500 rounds of one frame and a 5 ms sleep, stopping at the first
            // callback.
            FileInterface.upload(One, "plan.json", plan, FileInterface.FileType.json, p => { }, u => url = u, e => error = e);
            for (int i = 0; i < 500 && url == null && error == null; i++) { Frames(1, 0.05f); Thread.Sleep(5); }
            Assert.Null(error);
            // The returned URL is the base URL, then "files/", something in between, and the
            // original file name at the end.
            Assert.StartsWith(BaseUrl + "files/", url);
            Assert.EndsWith("/plan.json", url);

            var www = new WWW(url);
            // The fetch is polled with sleeps alone, up to 500 times 5 ms, with no frames
            // advanced.
            for (int i = 0; i < 500 && !www.isDone; i++) Thread.Sleep(5);
            Assert.Null(www.error);
            Assert.Equal(plan, www.bytes);
        }

        [Fact]
        public void AnUnknownTokenReachesOnError()
        {
            string url = null, error = null;
            // No progress callback is given here; a refused upload must end in onError and never
            // call onSuccess.
            FileInterface.upload(new MelviVex._jsonData.JsonToken { token = "made-up" }, "a.png", new byte[] { 1 }, FileInterface.FileType.image, null, u => url = u, e => error = e);
            for (int i = 0; i < 500 && url == null && error == null; i++) { Frames(1, 0.05f); Thread.Sleep(5); }
            Assert.Null(url);
            Assert.NotNull(error);
        }
    }
}
