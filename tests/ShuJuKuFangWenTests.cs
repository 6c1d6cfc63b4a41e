/*
 * Checks both modes of clsShuJuKuFangWen.ZhiXingGengXin with one good insert and one insert into a
 * missing table. With true the failure throws and the good insert is undone; with false the
 * failing entry returns -1 and the other insert still commits.
 */
using System;
using System.Collections;
using Pritatia.FPMS.ShuJuKu;
using Xunit;

namespace Pritatia.FPMS.Tests
{
	public class ShuJuKuFangWenTests
	{
		// 每次测试的数据库都是新建的，所以语句里用固定的编号
		private clsShuJuKuFangWen shuJuKu = clsShuJuKuFangWen.Instance;

		[Fact]
		public void ZhiXingGengXin_ZhengTiYouYiTiaoShiBai_QuanBuHuiGun()
		{
			ArrayList yuJu = new ArrayList(new string[] {
				"INSERT INTO Biao_XinXiDian (XinXiDianBianHao, XinXiDianXiJie) VALUES ('CeShiHuiGun', '甲')",
				"INSERT INTO Biao_BuCunZai (a) VALUES ('b')" });
			Assert.ThrowsAny<Exception>(() => shuJuKu.ZhiXingGengXin(yuJu, true));
			Assert.Equal("0", shuJuKu.HuoDeJianDan("select count(*) from Biao_XinXiDian where XinXiDianBianHao = 'CeShiHuiGun'"));
		}

		[Fact]
		public void ZhiXingGengXin_BuShiZhengTi_ShiBaiDeWeiFuYi_QiTaTiJiao()
		{
			int[] jieGuo = shuJuKu.ZhiXingGengXin(new ArrayList(new string[] {
				"INSERT INTO Biao_BuCunZai (a) VALUES ('b')",
				"INSERT INTO Biao_XinXiDian (XinXiDianBianHao, XinXiDianXiJie) VALUES ('CeShiTiJiao', '乙')" }), false);
			// -1 stands for the statement on the missing table, and 1 for the single row the
			// second insert added.
			Assert.Equal(new int[] { -1, 1 }, jieGuo);
			Assert.Equal("1", shuJuKu.HuoDeJianDan("select count(*) from Biao_XinXiDian where XinXiDianBianHao = 'CeShiTiJiao'"));
		}
	}
}
