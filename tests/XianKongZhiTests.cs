/*
 * Drives the county client as its form does, through clsXianKongZhi bound to a real XianForm.
 * xUnit builds a new instance for each test, so every test gets its own form and a controller
 * loaded by ChuShiHua, and Dispose frees the form afterwards. Needs are stored through the web
 * service, and the controller's data sets show them only after GengXinXuQiu. Data sets are picked
 * by keys such as XUQIUJIHE and PEIZHIXINXI.
 */
extern alias Xian;
using System;
using System.Collections;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Pritatia.FPMS.Xiang.Web;
using Xian::Pritatia.FPMS.Xian.KongZhi;
using Xian::Pritatia.FPMS.Xian.ShiTu;
using Xunit;

namespace Pritatia.FPMS.Tests
{
	/// <summary>
	/// 县级客户端：像窗体那样通过 clsXianKongZhi 和 clsShuJuGuanLi 做事
	/// </summary>
	public class XianKongZhiTests : IDisposable
	{
		private XianForm jieMian;
		private clsXianKongZhi kongZhi;

		public XianKongZhiTests()
		{
			jieMian = new XianForm();
			// Reading Handle makes the form create its window before the controller is built; the
			// value itself is not used.
			IntPtr chuangKou = jieMian.Handle;
			kongZhi = new clsXianKongZhi(jieMian);
			kongZhi.ChuShiHua();
		}

		public void Dispose()
		{
			jieMian.Dispose();
		}

		private DataRow[] ZhaoHang(string Jian, string TiaoJian)
		{
			DataSet shuJu = kongZhi.HuoDeShuJu(Jian);
			// No tables counts as no rows; otherwise the first table is filtered.
			return shuJu.Tables.Count == 0 ? new DataRow[0] : shuJu.Tables[0].Select(TiaoJian);
		}

		private Hashtable ShuJu(params string[] JianHeZhi)
		{
			Hashtable shuJu = new Hashtable();
			for (int i = 0; i < JianHeZhi.Length; i += 2)
			{
				// Hashtable.Add throws if the same key is given twice.
				shuJu.Add(JianHeZhi[i], JianHeZhi[i + 1]);
			}
			return shuJu;
		}

		private string XinXuQiu(string TiChuRen)
		{
			// The need goes in through the service, past the controller, so the controller's
			// loaded copy lacks it until GengXinXuQiu.
			new clsXianFuWu().XuQiuTiJiao(XianFuWuTests.XuQiuShuJu("TiChuRen", TiChuRen));
			return TiChuRen;
		}

		[Fact]
		public void QiDong_SiGeShuJuJiCongShuJuKuZaiRu()
		{
			// The configuration table here is named PeiZhiXinXi, unlike PeiZhi in the service's
			// data set.
			Assert.Equal("PeiZhiXinXi", kongZhi.HuoDeShuJu("PEIZHIXINXI").Tables[0].TableName);
			Assert.NotEmpty(ZhaoHang("PEIZHIXINXI", "ShuJuXiangKJM='DaFuRen'"));
			Assert.NotNull(kongZhi.HuoDeShuJu("XUQIUJIHE"));
			Assert.NotNull(kongZhi.HuoDeShuJu("JIBENSHUJUXINXIDIAN"));
			Assert.NotNull(kongZhi.HuoDeShuJu("JIBENSHUJUXUQIUFENLEI"));
		}

		[Fact]
		public void ShuaXin_XianShiWangLuoFuWuXinCunDeXuQiu()
		{
			string ren = XinXuQiu("刷" + Guid.NewGuid().ToString("N").Substring(0, 8));
			Assert.Empty(ZhaoHang("XUQIUJIHE", "TiChuRen='" + ren + "'"));
			kongZhi.GengXinXuQiu();
			Assert.Single(ZhaoHang("XUQIUJIHE", "TiChuRen='" + ren + "'"));
		}

		[Fact]
		public void XuQiuFanKui_ZhiXieFanKuiZu_ShuaXinHouXianShi()
		{
			string ren = XinXuQiu("反" + Guid.NewGuid().ToString("N").Substring(0, 8));
			kongZhi.GengXinXuQiu();
			DataTable xuQiu = kongZhi.HuoDeShuJu("XUQIUJIHE").Tables[0];
			// The index is the row's position in the controller's table. HuoDeShuJu with that
			// index gives a one-row set whose BianHao names the need to answer.
			int hang = xuQiu.Rows.IndexOf(xuQiu.Select("TiChuRen='" + ren + "'")[0]);
			DataSet yiHang = kongZhi.HuoDeShuJu("XUQIUJIHE", hang);

			DataSet fanKui = new DataSet();
			fanKui.Tables.Add(kongZhi.HuoDeShuJu("PEIZHIXINXI").Tables[0].Copy());
			DataTable biao = fanKui.Tables.Add("ShuJu");
			foreach (DataRow xiang in fanKui.Tables["PeiZhiXinXi"].Rows)
			{
				biao.Columns.Add(xiang["ShuJuXiangKJM"].ToString());
			}
			biao.Rows.Add(biao.NewRow());
			// TiChuRen is set but must not be written: the lookup by the original name below finds
			// the row only if the submission changed just the feedback items. The apostrophe in
			// DaFuRen checks that a quote survives.
			biao.Rows[0]["TiChuRen"] = "不该写入";
			biao.Rows[0]["DaFuRen"] = "O'Brien";
			biao.Rows[0]["DaFuShiJian"] = "2026-12-18";
			biao.Rows[0]["DaFuQingKuang"] = "已处理";
			kongZhi.XuQiuTiJiao(fanKui, yiHang.Tables[0].Rows[0]["BianHao"].ToString());
			kongZhi.GengXinXuQiu();

			DataRow daFu = ZhaoHang("XUQIUJIHE", "TiChuRen='" + ren + "'")[0];
			Assert.Equal("O'Brien", daFu["DaFuRen"]);
			Assert.Equal("已处理", daFu["DaFuQingKuang"]);
		}

		[Fact]
		public void XinXiDian_TianJiaXiuGaiShanChu()
		{
			string bianHao = "点" + Guid.NewGuid().ToString("N").Substring(0, 6);
			// ShuJuWeiHu takes the data set key, the operation, the key column and the values. The
			// apostrophe in XinXiDianXiJie checks that a quote survives.
			kongZhi.ShuJuWeiHu("JIBENSHUJUXINXIDIAN", "SHUJU_TIANJIA", "XinXiDianBianHao", ShuJu("XinXiDianBianHao", bianHao, "XinXiDianXiJie", "村'口"));
			Assert.Equal("村'口", ZhaoHang("JIBENSHUJUXINXIDIAN", "XinXiDianBianHao='" + bianHao + "'")[0]["XinXiDianXiJie"]);

			kongZhi.ShuJuWeiHu("JIBENSHUJUXINXIDIAN", "SHUJU_XIUGAI", "XinXiDianBianHao", ShuJu("XinXiDianBianHao", bianHao, "XinXiDianXiJie", "村尾"));
			Assert.Equal("村尾", ZhaoHang("JIBENSHUJUXINXIDIAN", "XinXiDianBianHao='" + bianHao + "'")[0]["XinXiDianXiJie"]);

			kongZhi.ShuJuWeiHu("JIBENSHUJUXINXIDIAN", "SHUJU_SHANCHU", "XinXiDianBianHao", ShuJu("XinXiDianBianHao", bianHao, "XinXiDianXiJie", "村尾"));
			Assert.Empty(ZhaoHang("JIBENSHUJUXINXIDIAN", "XinXiDianBianHao='" + bianHao + "'"));
		}

		[Fact]
		public void XuQiuDaMa_TianJiaHouXianShi_ChongFuBianHaoBeiJuJue()
		{
			string daMa = "码" + Guid.NewGuid().ToString("N").Substring(0, 6);
			kongZhi.ShuJuWeiHu("JIBENSHUJUXUQIUFENLEI", "SHUJU_TIANJIA", "XuQiuDaMa", ShuJu("XuQiuDaMa", daMa, "XuQiuDaMaMingXi", "随访"));
			Assert.Equal("随访", ZhaoHang("JIBENSHUJUXUQIUFENLEI", "XuQiuDaMa='" + daMa + "'")[0]["XuQiuDaMaMingXi"]);
			// A second add with the same XuQiuDaMa must throw.
			Assert.ThrowsAny<Exception>(() => kongZhi.ShuJuWeiHu("JIBENSHUJUXUQIUFENLEI", "SHUJU_TIANJIA", "XuQiuDaMa", ShuJu("XuQiuDaMa", daMa, "XuQiuDaMaMingXi", "又一个")));
		}

		[Fact]
		public void ShuJuXiang_TianJiaShiZiDongZhuJian_XiuGaiBaoLiuLeiXing_ShanChu()
		{
			string bieMing = "Xiang" + Guid.NewGuid().ToString("N").Substring(0, 6);
			Hashtable xiang = ShuJu("id", "0", "ShuJuZuKJM", "XinXiZu", "ShuJuZuKJLX", "GB", "ShuJuXiangMing", "备注", "ShuJuXiangKJM", bieMing,
				"ShuJuXiangKJLX", "整形数据类型", "ZuiDaShuRuChangDu", "5", "XianShiShunXu", "10", "MoRenZhi", "0", "ZhiDu", "N");
			// id starts as the placeholder 0. With this overload, the stored row must get a
			// positive id.
			kongZhi.ShuJuWeiHu("PEIZHIXINXI", "SHUJU_TIANJIA", "id", true, xiang);
			DataRow xin = ZhaoHang("PEIZHIXINXI", "ShuJuXiangKJM='" + bieMing + "'")[0];
			Assert.True(Convert.ToInt32(xin["id"]) > 0);

			// 像“修改数据项”那样：窗体从表格的这一行取数据，按确定保存
			DataTable peiZhi = kongZhi.HuoDeShuJu("PEIZHIXINXI").Tables[0];
			// The form is filled from the row's values. Its private TB_ShuJuXiangMing text box is
			// changed, and the private click handler is invoked by reflection with a null sender,
			// as pressing OK would.
			PeiZhiWeiHuForm xiuGaiChuangKou = new PeiZhiWeiHuForm(kongZhi, kongZhi.HuoDeShuJuHashBiao("PEIZHIXINXI", peiZhi.Rows.IndexOf(xin)));
			((TextBox)XiangGuJia.SiYou(xiuGaiChuangKou, "TB_ShuJuXiangMing")).Text = "备'注";
			xiuGaiChuangKou.GetType().GetMethod("BT_QueDing_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(xiuGaiChuangKou, new object[] { null, EventArgs.Empty });
			DataRow xiuGai = ZhaoHang("PEIZHIXINXI", "ShuJuXiangKJM='" + bieMing + "'")[0];
			Assert.Equal("备'注", xiuGai["ShuJuXiangMing"]);
			// Editing the name must keep the item's data type.
			Assert.Equal("整形数据类型", xiuGai["ShuJuXiangKJLX"]);

			// Deleting goes by id, so the placeholder is replaced with the stored id.
			xiang["id"] = xin["id"].ToString();
			kongZhi.ShuJuWeiHu("PEIZHIXINXI", "SHUJU_SHANCHU", "id", xiang);
			Assert.Empty(ZhaoHang("PEIZHIXINXI", "ShuJuXiangKJM='" + bieMing + "'"));
		}
	}
}
