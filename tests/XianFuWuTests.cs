using System.Data;
using Pritatia.FPMS.Xiang.Web;
using Xunit;

namespace Pritatia.FPMS.Tests
{
	public class XianFuWuTests
	{
		[Fact]
		public void HuoDeZhuangTai_TongGuoZhuJiFanHuiShuJuJi()
		{
			clsXianFuWu fuWu = new clsXianFuWu();
			DataSet zhuangTai = fuWu.HuoDeZhuangTai();
			Assert.NotNull(zhuangTai);
			Assert.Equal(0, zhuangTai.Tables.Count);
		}
	}
}
