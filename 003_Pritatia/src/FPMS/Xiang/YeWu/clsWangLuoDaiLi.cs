/*
 * Serves offline block Payload requests by calling the web service proxy. Each public method
 * catches any exception and records it on the payload, so failures go back with the payload
 * instead of being thrown. The fetch methods pass the service result to QingQiuChuLi. That method
 * loads the result into the payload and refreshes the shared reference data cache.
 */
using System;
using System.Data;
using Microsoft.ApplicationBlocks.SmartClient.Offline ;
using Pritatia.FPMS.Tool ;

namespace Pritatia.FPMS.Xiang.YeWu
{
	/// <summary>
	/// 网络代理
	/// </summary>
	public class clsWangLuoDaiLi
	{
        /// <summary>
        /// One proxy per instance, so all calls use the URL read when this object was built.
        /// </summary>
        private Web.clsXianFuWu fuWu = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        public clsWangLuoDaiLi()
        {
            fuWu = new Web.clsXianFuWu();
    
        }

        #region Web.clsXianFuWu
        /// <summary>
		/// 处理网络服务返回数据
		/// </summary>
		/// <param name="QingQiu"></param>
		/// <param name="ShuJu"></param>
		/// <returns></returns>
		private Payload QingQiuChuLi(Payload QingQiu, DataSet ShuJu)
		{
			// The as-cast gives null for any payload that is not a ReferenceCacheDataPayload.
			ReferenceCacheDataPayload qingqiu = QingQiu as ReferenceCacheDataPayload ;
			try
			{	
				//移交数据
				qingqiu.UpdateDataToReturn(ShuJu); 

				//重置静态缓存
				OfflineBlockBuilder lixianKongZhi = OfflineBlockBuilder.Instance; 
				// The result is stored unless the payload is a refresh message and its definition
				// is dirty. The entry is marked clean in both cases.
				if(!qingqiu.IsRefreshMessage() || !qingqiu.DataDefinition.Dirty)
				{
					//存放
					lixianKongZhi.ReferenceDataCache.Store(qingqiu.DataDefinition,qingqiu.Results);
				}
				lixianKongZhi.ReferenceDataCache.MarkAsClean(qingqiu.DataDefinition.OriginalKey); 
			}
			catch(Exception e)
			{
				// Errors in storing are recorded on the payload and not rethrown, so the caller
				// still gets it back.
				qingqiu.RecordFailure(e); 
				
			}
			
			return qingqiu ;
		}
		#endregion



        /// <summary>
        /// 需求提交
        /// </summary>
        /// <param name="QingQiu"></param>
        /// <returns></returns>
        public Payload XuQiuTiJiao(Payload QingQiu)
        {
            try
            {
                // RequestData must hold a DataSet; an invalid cast lands in the catch and is
                // recorded like a service error.
                DataSet XuQiu = (DataSet)QingQiu.RequestData ;

                fuWu.XuQiuTiJiao(XuQiu);
                
            }
            catch(Exception e)
            {
                QingQiu.RecordFailure(e);
            }

            return QingQiu ;
        }

        /// <summary>
        /// 需求查询
        /// </summary>
        /// <param name="QingQiu"></param>
        /// <returns></returns>
        public Payload XuQiuChaXun(Payload QingQiu)
        {
            try
            {
                // QingQiuChuLi handles its own errors, so this catch sees only failures of the
                // service call itself.
                return QingQiuChuLi(QingQiu, fuWu.XuQiuChaXun());
            }
            catch(Exception e)
            {
                QingQiu.RecordFailure(e);
            }

            return QingQiu ;
        }

        /// <summary>
        /// 获得基本数据
        /// </summary>
        /// <param name="QingQiu"></param>
        /// <returns></returns>
        public Payload HuoDeJiBenShuJu(Payload QingQiu)
        {
            try
            {
                // Same flow as XuQiuChaXun, for the basic data operation.
                return QingQiuChuLi(QingQiu, fuWu.HuoDeJiBenShuJu()) ;
            }
            catch(Exception e)
            {
                QingQiu.RecordFailure(e);
            }

            return QingQiu ;
        }

        /// <summary>
        /// 获得配置信息
        /// </summary>
        /// <param name="QingQiu"></param>
        /// <returns></returns>
        public Payload HuoDePeiZhi(Payload QingQiu)
        {
            try
            {
                // Same flow for the configuration operation.
                return QingQiuChuLi(QingQiu, fuWu.HuoDePeiZhi());
            }
            catch(Exception e)
            {
                QingQiu.RecordFailure(e);
            }

            return QingQiu ;
        }


       
	}
}
