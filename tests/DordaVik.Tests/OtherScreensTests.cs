using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using TestSupport;
using Xunit;

namespace DordaVik.Tests
{
    /// <summary>The screens AgentFun opens that have no actions: what AgentFun returns when the user closes them.</summary>
    public class OtherScreensTests
    {
        [Fact]
        public void AgentFun_ReturnsOnClosingTheRecordQueryAppealAndSpecialScreens()
        {
            var screens = new[] {
                ("ToPutOnRecord", "ToPutOnRecord", ""),
                ("MedInsuQuery", "MedInsuQuery", "已退出医保查询界面"),
                ("Appeal", "HopitalAppeal", "已退出医保申诉界面"),
                ("Special", "SpecialPsn", "已退出就医特殊属性上传界面") };
            foreach (var (businessType, screen, exitMessage) in screens)
            {
                var user = new Thread(() => Ui.OnForm(screen, f => Ui.Field<Button>(f, "btnClose").PerformClick()));
                user.Start();
                string reply = HisClient.Program.Call("AgentFun", TestInput.Of(businessType).ToString());
                user.Join();

                if (exitMessage == "")
                    Assert.Equal("", reply);
                else
                    Assert.Equal(new JObject { { "errorCode", -100 }, { "errorMessage", "提示：" + exitMessage } }.ToString(), reply);
            }
        }
    }
}
