// The offline search of floor plans (LocalSerchHouseType, SerchHouse.cs), held by the main scene: it reads the plans
// shipped with the main code (Resources/LocalData1, each plan's drawing in Resources/JsonData/<id>) and finds them by
// estate, name or layout, each once, with its rooms, area and drawing.
using ElraNix.DataNotConfuser;
using Xunit;

namespace Tests
{
    public class OfflineSearchTests : RootRun
    {
        [Fact]
        public void TheMainScenesOfflineSearchFindsEachShippedPlanOnceWithItsDrawing()
        {
            Frames(1);
            HouseBaseData plan = Assert.Single(LocalSerchHouseType.instense.loadLocalData("", "20", "1", "滨江", "", "").data.list);
            Assert.Equal(("L3", "滨江一号 三室两厅", "3", "30"), (plan.house_id, plan.name, plan.shi_num, plan.area));
            Assert.Contains("\"s_sName\": \"滨江一号 三室两厅\"", plan.paint2djson);
            Assert.Equal(3, LocalSerchHouseType.instense.loadLocalData("", "20", "1", "", "", "").data.list.Count);
        }
    }
}
