// House types (floor plans) through the session wrapper AutoInterface, which signs in,
// claims the token once and stamps the owner; HouseTypeInterface carries the calls to the backend stand-in.
using System.Linq;
using MelviVex;
using MelviVex._jsonData;
using Xunit;

namespace Tests
{
    public class AutoInterfaceTests : RestRun
    {
        public AutoInterfaceTests()
        {
            AutoInterface.token = null; // a fresh program: no token claimed from an earlier server
            AutoInterface.user = null;
            Assert.True(AutoInterface.Login("13000000001", "house-one"));
        }

        [Fact]
        public void HouseTypeAddedUpdatedFoundAndDeleted()
        {
            string id = AutoInterface.AddHouseType(new JsonHouseType { name = "绿城 一室", area = "45", region_province = "北京", belong_user = "2", house_2Djson = "{\"walls\":[]}" });
            Assert.NotNull(id);

            var got = AutoInterface.GetHouseTypeInfo(id);
            Assert.Equal("1", got.belong_user); // the session's user, not the one the caller set
            Assert.Equal("{\"walls\":[]}", got.house_2Djson);

            Assert.Equal(id, AutoInterface.UpdateJsonHouseType(id, new JsonHouseType { name = "绿城 两室" }));
            Assert.Equal("绿城 两室", AutoInterface.GetHouseTypeInfo(id).name);
            Assert.Equal("45", AutoInterface.GetHouseTypeInfo(id).area);

            int all;
            var found = AutoInterface.GetHouseTypeInfoByKeyword(out all, 0, 10, "绿城");
            Assert.Equal(id, found.Single().id);

            AutoInterface.DeleteHouseType(id);
            Assert.Null(AutoInterface.GetHouseTypeInfo(id).id);
        }

        [Fact]
        public void NationwideProvinceIsNoFilter()
        {
            int all;
            var match = new JsonHouseType { region_province = " 全国 " };
            AutoInterface.GetHouseTypeInfoByKeywordAndCity(out all, 0, 10, "", match);
            Assert.Null(match.region_province);
            Assert.Equal(2, all);

            var shanghai = AutoInterface.GetHouseTypeInfoByKeywordAndCity(out all, 0, 10, "", new JsonHouseType { region_province = "上海" });
            Assert.Equal("12", shanghai.Single().id);
        }
    }
}
