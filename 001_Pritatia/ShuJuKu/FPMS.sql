-- FPMS 数据库：需求、信息点、需求分类、数据项配置（T-SQL）
CREATE TABLE [Biao_XuQiu] (
	[BianHao] int IDENTITY(1,1) PRIMARY KEY,
	[CaiJiShiJian] datetime NULL,
	[TiChuRen] varchar(20) NULL,
	[YuFuBianMa] varchar(20) NULL,
	[XuQiuLeiBie] varchar(20) NULL,
	[XinXiDianBianHao] varchar(20) NULL,
	[XuQiuManYiDu] varchar(20) NULL,
	[DaFuRen] varchar(20) NULL,
	[DaFuShiJian] datetime NULL,
	[DaFuQingKuang] varchar(200) NULL
);

CREATE TABLE [Biao_XinXiDian] (
	[XinXiDianBianHao] varchar(20) NOT NULL PRIMARY KEY,
	[XinXiDianXiJie] varchar(50) NULL
);

CREATE TABLE [Biao_XuQiuFenLei] (
	[XuQiuDaMa] varchar(20) NOT NULL PRIMARY KEY,
	[XuQiuDaMaMingXi] varchar(50) NULL
);

CREATE TABLE [Biao_PeiZhi] (
	[id] int IDENTITY(1,1) PRIMARY KEY,
	[ShuJuZuKJM] varchar(20) NOT NULL,
	[ShuJuZuKJLX] varchar(20) NULL,
	[ShuJuXiangMing] varchar(20) NOT NULL,
	[ShuJuXiangKJM] varchar(20) NOT NULL,
	[ShuJuXiangKJLX] varchar(20) NOT NULL,
	[ZuiDaShuRuChangDu] int NULL,
	[ZhiDu] char(1) NULL,
	[MoRenZhi] varchar(20) NULL,
	[XianShiShunXu] int NULL,
	[XiTongShuJu] char(1) NULL
);

INSERT INTO [Biao_PeiZhi] ([ShuJuZuKJM],[ShuJuZuKJLX],[ShuJuXiangMing],[ShuJuXiangKJM],[ShuJuXiangKJLX],[ZuiDaShuRuChangDu],[ZhiDu],[MoRenZhi],[XianShiShunXu],[XiTongShuJu]) VALUES ('XinXiZu','GB','采集时间','CaiJiShiJian','日期数据类型',10,'N','',1,'Y');
INSERT INTO [Biao_PeiZhi] ([ShuJuZuKJM],[ShuJuZuKJLX],[ShuJuXiangMing],[ShuJuXiangKJM],[ShuJuXiangKJLX],[ZuiDaShuRuChangDu],[ZhiDu],[MoRenZhi],[XianShiShunXu],[XiTongShuJu]) VALUES ('XinXiZu','GB','提出人','TiChuRen','字符数据类型',20,'N','',2,'Y');
INSERT INTO [Biao_PeiZhi] ([ShuJuZuKJM],[ShuJuZuKJLX],[ShuJuXiangMing],[ShuJuXiangKJM],[ShuJuXiangKJLX],[ZuiDaShuRuChangDu],[ZhiDu],[MoRenZhi],[XianShiShunXu],[XiTongShuJu]) VALUES ('XinXiZu','GB','育妇编码','YuFuBianMa','字符数据类型',20,'N','',3,'Y');
INSERT INTO [Biao_PeiZhi] ([ShuJuZuKJM],[ShuJuZuKJLX],[ShuJuXiangMing],[ShuJuXiangKJM],[ShuJuXiangKJLX],[ZuiDaShuRuChangDu],[ZhiDu],[MoRenZhi],[XianShiShunXu],[XiTongShuJu]) VALUES ('XinXiZu','GB','需求类别','XuQiuLeiBie','字符数据类型',20,'N','',4,'Y');
INSERT INTO [Biao_PeiZhi] ([ShuJuZuKJM],[ShuJuZuKJLX],[ShuJuXiangMing],[ShuJuXiangKJM],[ShuJuXiangKJLX],[ZuiDaShuRuChangDu],[ZhiDu],[MoRenZhi],[XianShiShunXu],[XiTongShuJu]) VALUES ('XinXiZu','GB','信息点编号','XinXiDianBianHao','字符数据类型',20,'N','',5,'Y');
INSERT INTO [Biao_PeiZhi] ([ShuJuZuKJM],[ShuJuZuKJLX],[ShuJuXiangMing],[ShuJuXiangKJM],[ShuJuXiangKJLX],[ZuiDaShuRuChangDu],[ZhiDu],[MoRenZhi],[XianShiShunXu],[XiTongShuJu]) VALUES ('XinXiZu','GB','需求满意度','XuQiuManYiDu','字符数据类型',20,'N','',6,'Y');
INSERT INTO [Biao_PeiZhi] ([ShuJuZuKJM],[ShuJuZuKJLX],[ShuJuXiangMing],[ShuJuXiangKJM],[ShuJuXiangKJLX],[ZuiDaShuRuChangDu],[ZhiDu],[MoRenZhi],[XianShiShunXu],[XiTongShuJu]) VALUES ('FanKuiZu','GB','答复人','DaFuRen','字符数据类型',20,'N','',7,'Y');
INSERT INTO [Biao_PeiZhi] ([ShuJuZuKJM],[ShuJuZuKJLX],[ShuJuXiangMing],[ShuJuXiangKJM],[ShuJuXiangKJLX],[ZuiDaShuRuChangDu],[ZhiDu],[MoRenZhi],[XianShiShunXu],[XiTongShuJu]) VALUES ('FanKuiZu','GB','答复时间','DaFuShiJian','日期数据类型',10,'N','',8,'Y');
INSERT INTO [Biao_PeiZhi] ([ShuJuZuKJM],[ShuJuZuKJLX],[ShuJuXiangMing],[ShuJuXiangKJM],[ShuJuXiangKJLX],[ZuiDaShuRuChangDu],[ZhiDu],[MoRenZhi],[XianShiShunXu],[XiTongShuJu]) VALUES ('FanKuiZu','GB','答复情况','DaFuQingKuang','字符数据类型',200,'N','',9,'Y');
