using System;
using System.Collections;
using Pritatia.FPMS.ShuJuKu;
using Xunit;

namespace Pritatia.FPMS.Tests
{
	public class ShuJuKuFangWenTests
	{
		private clsShuJuKuFangWen shuJuKu = clsShuJuKuFangWen.Instance;

		private string ShuLiang(string BianHao)
		{
			return shuJuKu.HuoDeJianDan("select count(*) from Biao_XinXiDian where XinXiDianBianHao = '" + BianHao + "'");
		}

		[Fact]
		public void ZhiXingGengXin_ZhengTiYouYiTiaoShiBai_QuanBuHuiGun()
		{
			string bianHao = Guid.NewGuid().ToString("N").Substring(0, 10);
			ArrayList yuJu = new ArrayList(new string[] {
				"INSERT INTO Biao_XinXiDian (XinXiDianBianHao, XinXiDianXiJie) VALUES ('" + bianHao + "', '甲')",
				"INSERT INTO Biao_BuCunZai (a) VALUES ('b')" });
			Assert.ThrowsAny<Exception>(() => shuJuKu.ZhiXingGengXin(yuJu, true));
			Assert.Equal("0", ShuLiang(bianHao));
		}

		[Fact]
		public void ZhiXingGengXin_BuShiZhengTi_ShiBaiDeWeiFuYi_QiTaTiJiao()
		{
			string bianHao = Guid.NewGuid().ToString("N").Substring(0, 10);
			int[] jieGuo = shuJuKu.ZhiXingGengXin(new ArrayList(new string[] {
				"INSERT INTO Biao_BuCunZai (a) VALUES ('b')",
				"INSERT INTO Biao_XinXiDian (XinXiDianBianHao, XinXiDianXiJie) VALUES ('" + bianHao + "', '乙')" }), false);
			Assert.Equal(new int[] { -1, 1 }, jieGuo);
			Assert.Equal("1", ShuLiang(bianHao));
		}

		[Fact]
		public void ZhiXingGengXin_KongYuJuZu_PaoChuYiChang()
		{
			Assert.Throws<NullReferenceException>(() => shuJuKu.ZhiXingGengXin(new ArrayList(), true));
		}
	}
}
