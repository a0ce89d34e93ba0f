// A sample house (design) added, listed, updated and deleted (SampleHouseInterface), and found by the
// design search (SearchInterface).
using System.Linq;
using MelviVex;
using MelviVex._jsonData;
using Xunit;

namespace Tests
{
    public class SampleHouseTests : RestRun
    {
        [Fact]
        public void AddUpdateDeleteAndList()
        {
            var token = One;
            string id;
            // house_json and samplehouse_3DJson are JSON held as plain strings; the walls string
            // is read back unchanged below.
            var design = new JsonSampleHouse { name = "我的小屋", area = "60", belong_user = "1", from_id = "11", house_json = "{\"walls\":[]}", samplehouse_3DJson = "{}" };
            Assert.Equal(RequestState.Successful, SampleHouseInterface.add(out id, token, design));

            int all;
            JsonSampleHouse[] mine;
            // For sample houses the filter object comes before the start and count arguments,
            // unlike the commodity calls.
            Assert.Equal(RequestState.Successful, SampleHouseInterface.querymultiple(out all, out mine, token, new JsonSampleHouse { belong_user = "1" }, 0, 10));
            // Single with the new id copes with other designs of user "1" being in the list.
            var added = mine.Single(h => h.id == id);
            Assert.Equal("60", added.area);
            Assert.Equal("11", added.from_id);
            Assert.Equal("{\"walls\":[]}", added.house_json);

            // The update sends only a new name; area still reads "60" afterwards, so fields left
            // unset are kept.
            Assert.Equal(RequestState.Successful, SampleHouseInterface.update(token, id, new JsonSampleHouse { name = "我的大屋" }));
            JsonSampleHouse got;
            Assert.Equal(RequestState.Successful, SampleHouseInterface.query(out got, token, id));
            Assert.Equal("我的大屋", got.name);
            Assert.Equal("60", got.area);

            JsonSearchInfo[] hits;
            // The search matches on part of the updated name, so it sees the update, and the hit
            // points back to the design through value_id.
            Assert.Equal(RequestState.Successful, SearchInterface.SearchDesign(out all, out hits, token, 0, 10, "大屋"));
            Assert.Equal(id, hits.Single().value_id);
            Assert.Equal("3", hits.Single().value_type);

            Assert.Equal(RequestState.Successful, SampleHouseInterface.delete(token, id));
            // Once deleted, a direct query gives NoData, and the owner's list no longer holds the
            // id.
            Assert.Equal(RequestState.NoData, SampleHouseInterface.query(out got, token, id));
            Assert.Equal(RequestState.Successful, SampleHouseInterface.querymultiple(out all, out mine, token, new JsonSampleHouse { belong_user = "1" }, 0, 10));
            Assert.DoesNotContain(mine, h => h.id == id);
        }

        [Fact]
        public void ListFiltersOnTheFloorPlanSentAsHouseId()
        {
            int all;
            JsonSampleHouse[] found;
            // A filter with only from_id set returns exactly one design, "102", for floor plan
            // "12".
            Assert.Equal(RequestState.Successful, SampleHouseInterface.querymultiple(out all, out found, One, new JsonSampleHouse { from_id = "12" }, 0, 10));
            Assert.Equal("102", found.Single().id);
        }
    }
}
