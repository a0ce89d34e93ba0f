// ValsaTec's request helper (BaseValsaTecGetJson, over the BestHTTP stand-in), yielded in a coroutine as its comment
// says: a GET and a POST reach the backend; a reply with an HTTP error status ends as Error with the body kept.
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using BestHTTP;
using NorreVia;
using ValsaTec;
using Xunit;

namespace Tests
{
    public class ValsaTecTests : RestRun
    {
        BaseValsaTecGetJson Run(BaseValsaTecGetJson request)
        {
            bool done = false;
            MainThread.StartCoroutineTask(Wait(request, () => done = true));
            for (int i = 0; i < 500 && !done; i++) { Frames(1); Thread.Sleep(5); }
            Assert.True(done, "request not finished");
            return request;
        }
        static IEnumerator Wait(BaseValsaTecGetJson request, System.Action done)
        {
            request.Send();
            yield return request;
            done();
        }

        [Fact]
        public void GetAndPostReachTheBackend()
        {
            var get = Run(new BaseValsaTecGetJson(BaseUrl + "v1705/commodity/query", new Dictionary<string, string> { { "-token", One.token }, { "id", "504" } }));
            Assert.Equal(HTTPRequestStates.Finished, get.State);
            Assert.Contains("水晶吊灯", get.Result);

            var post = Run(new BaseValsaTecGetJson(BaseUrl + "app1/index/login", new Dictionary<string, string> { { "user_name", "13000000002" }, { "password", "house-two" } }, HTTPMethods.Post));
            Assert.Equal(HTTPRequestStates.Finished, post.State);
            Assert.Contains("\"user_id\":\"2\"", post.Result);
        }

        [Fact]
        public void AnHttpErrorStatusEndsAsError()
        {
            var get = Run(new BaseValsaTecGetJson(BaseUrl + "no/such/path", null));
            Assert.Equal(HTTPRequestStates.Error, get.State);
            Assert.Equal("", get.Result);
        }
    }
}
