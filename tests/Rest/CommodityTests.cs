// Furniture searched by keyword and filters, listed by catalogue, the catalogue tree and
// a catalogue's brands and price ranges (CommodityInterface).
using System.Linq;
using MelviVex;
using MelviVex._jsonData;
using Xunit;

namespace Tests
{
    public class CommodityTests : RestRun
    {
        [Fact]
        public void SearchByKeywordAndFilters()
        {
            var token = One;
            int all;
            JsonCommodity[] found;
            // Arguments 0 and 10 ask for the first page of up to ten; all is the total number of
            // matches, so it can exceed the length of found.
            Assert.Equal(RequestState.Successful, CommodityInterface.querymultiple_bykeyword(out all, out found, token, 0, 10, "沙发"));
            Assert.Equal(2, all);
            Assert.Equal(new[] { "502", "503" }, found.Select(c => c.id).ToArray());

            // The optional brand filter narrows the same keyword search from two matches to one,
            // so Single succeeds.
            Assert.Equal(RequestState.Successful, CommodityInterface.querymultiple_bykeyword(out all, out found, token, 0, 10, "沙发", brand: "顾家"));
            Assert.Equal("布艺三人沙发", found.Single().name);

            // A catalogue filter that excludes every match is still Successful, with all at 0 and
            // found an empty array rather than null.
            Assert.Equal(RequestState.Successful, CommodityInterface.querymultiple_bykeyword(out all, out found, token, 0, 10, "沙发", catalog: "家具城-卧室"));
            Assert.Equal(0, all);
            Assert.Empty(found);
        }

        [Fact]
        public void ListByCatalogueWithPaging()
        {
            int all;
            JsonCommodity[] found;
            // With a page size of 1, both the offset reading and the page-index reading of
            // argument 1 give the second of the two items in the catalogue, here "503".
            Assert.Equal(RequestState.Successful, CommodityInterface.querymultiple_bycatalog(out all, out found, One, 1, 1, "家具城-客厅"));
            Assert.Equal(2, all);
            Assert.Equal("503", found.Single().id);
        }

        [Fact]
        public void CatalogueTreeAndItsFilters()
        {
            var token = One;
            int all;
            string[] catalogs;
            Assert.Equal(RequestState.Successful, CommodityInterface.queryall_catalog(out all, out catalogs, token));
            // Catalogues come back as dash-joined paths, three in all, including the deeper sofa
            // path under the living-room one.
            Assert.Equal(3, all);
            Assert.Contains("家具城-客厅-沙发", catalogs);

            string[] brands, prices;
            Assert.Equal(RequestState.Successful, CommodityInterface.queryall_propertypartition_bycatalog(out brands, out prices, token, "家具城-客厅"));
            // Both arrays are compared in order, so the order the server returns them in matters;
            // each price range is a "low-high" string.
            Assert.Equal(new[] { "顾家", "芝华仕" }, brands);
            Assert.Equal(new[] { "5000-8000", "3000-5000" }, prices);
        }
    }
}
