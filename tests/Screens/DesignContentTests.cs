// The design data the 3D scene loads: HouseDesignContent.GetHouseDesignContent reads a design's saved JSON (as
// DesignJson writes it: numbers in arrays, whole numbers too) and sets the floor plan's house message.
using ElraNix;
using ElraNix.DataNotConfuser;
using MelviVex._jsonData;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class DesignContentTests
    {
        /// <summary>
        /// Shared by both tests and never changed; the reference checks below rely on it staying
        /// the same instance.
        /// </summary>
        static readonly JsonHouseType Plan = new JsonHouseType { id = "11", name = "阳光花园 两室一厅", area = "86", asset_win = "http://h/a.assetBundle", win_name = "a" };

        [Fact]
        public void SavedDesignReadWithThePlansHouseMessage()
        {
            // The saved JSON keeps vectors and quaternions as number arrays, and whole numbers
            // such as 0 and 2 appear without a decimal point.
            var design = new JsonSampleHouse
            {
                id = "101",
                house_json = "{\"firstpersondata\":{\"position\":[1.5,0,2],\"scale\":[1,1,1],\"rotation\":[0,0.7071068,0,0.7071068]}," +
                             "\"productinstancelist\":[{\"datatype\":1,\"modelname\":\"sofa\",\"productid\":\"501\"," +
                             "\"objinstance\":[{\"name\":\"sofa-1\",\"position\":[2,0,3],\"rotation\":[0,0,0,1],\"scale\":[1,1,1]}]}]}"
            };
            var content = HouseDesignContent.GetHouseDesignContent(Plan, design);

            // The design passed in is kept by reference, not copied.
            Assert.Same(design, content.jsonSampleHouse);
            // house_id in the house message comes from the plan's id "11", and asset_win comes
            // straight from the plan.
            Assert.Equal("11", content.housemessage.house_id);
            Assert.Equal("http://h/a.assetBundle", content.housemessage.asset_win);
            // convertArrayToVector3 turns the array [1.5,0,2] into the vector it is compared with.
            Assert.Equal(new Vector3(1.5f, 0, 2), StaticFunction.convertArrayToVector3(content.firstpersondata.position));
            var sofa = content.productinstancelist[0];
            Assert.Equal("501", sofa.productid);
            Assert.Equal(new Vector3(2, 0, 3), StaticFunction.convertArrayToVector3(sofa.objinstance[0].position));
        }

        [Fact]
        public void BrokenOrMissingSavedJsonGivesAnEmptyDesign()
        {
            // Truncated JSON does not throw; firstpersondata is left null, while the house message
            // is still built from the plan.
            var broken = HouseDesignContent.GetHouseDesignContent(Plan, new JsonSampleHouse { house_json = "{\"firstpersondata\":" });
            Assert.Null(broken.firstpersondata);
            Assert.Equal("a", broken.housemessage.win_name);

            // The overload that takes only the plan has no design, so jsonSampleHouse and
            // productinstancelist are null, while the plan is kept by reference.
            var planOnly = HouseDesignContent.GetHouseDesignContent(Plan);
            Assert.Null(planOnly.jsonSampleHouse);
            Assert.Null(planOnly.productinstancelist);
            Assert.Same(Plan, planOnly.jsonHouseType);
        }
    }
}
