/*
 * Exercises the ContainmentLine REST group through the shared RunningService fixture. It runs a
 * create, read, update and delete round trip on one row, checks the CORS headers on GET and POST
 * answers, and checks that an empty POST body is refused. Each answer is read as JSON whose
 * "result" field is the string "True" or "False".
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace SmartConnect.Tests
{
    [Collection("service")]
    public class ContainmentLineTests
    {
        readonly RunningService service;

        public ContainmentLineTests(RunningService service)
        {
            this.service = service;
        }

        [Fact]
        public void PostGetPutDelete()
        {
            // Built from the clock's ticks as "03" plus up to eight digits, so this run's row can
            // be picked out of the whole list by 着信TEL; Single fails if two rows share the number.
            var tel = "03" + System.DateTime.Now.Ticks % 100000000;
            Assert.Equal("True", (string)service.Send("POST", "ContainmentLine", "{\"着信TEL\":\"" + tel + "\",\"種別\":\"代表\"}")["result"]);
            var added = service.Get("ContainmentLine").Single(x => (string)x["着信TEL"] == tel);
            // The key the service gave the new row; every later call in this test addresses the
            // row by it.
            var no = (long)added["回線No"];

            var one = (JArray)service.Get("ContainmentLine/" + no);
            Assert.Equal("代表", (string)one.Single()["種別"]);

            Assert.Equal("True", (string)service.Send("PUT", "ContainmentLine/" + no, "{\"着信TEL\":\"" + tel + "\",\"種別\":\"FAX\"}")["result"]);
            Assert.Equal("FAX", (string)service.Get("ContainmentLine/" + no).Single()["種別"]);

            Assert.Equal("True", (string)service.Send("DELETE", "ContainmentLine/" + no, null)["result"]);
            // After DELETE, the single-row read answers an empty array rather than a failure
            // object.
            Assert.Empty(service.Get("ContainmentLine/" + no));
        }

        [Fact]
        public void AnswersCarryTheCorsHeaders()
        {
            var get = service.Http.GetAsync(RunningService.Rest + "ContainmentLine").Result;
            Assert.Equal("*", get.Headers.GetValues("Access-Control-Allow-Origin").Single());
            // The body "{}" is refused by the service, so the headers are checked on a refused
            // answer as well as on a normal read.
            var post = service.Http.PostAsync(RunningService.Rest + "ContainmentLine", new System.Net.Http.StringContent("{}", System.Text.Encoding.UTF8, "application/json")).Result;
            Assert.Equal("*", post.Headers.GetValues("Access-Control-Allow-Origin").Single());
            Assert.Contains("PUT", post.Headers.GetValues("Access-Control-Allow-Methods").Single());
        }

        [Fact]
        public void EmptyBodyIsRefused()
        {
            var answer = service.Send("POST", "ContainmentLine", "{}");
            Assert.Equal("False", (string)answer["result"]);
            Assert.False(string.IsNullOrEmpty((string)answer["msg"]));
        }
    }
}
