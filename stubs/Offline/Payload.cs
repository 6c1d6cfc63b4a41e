// 替身：代替 Microsoft.ApplicationBlocks.SmartClient.Offline 的请求（Payload）、请求队列和参考数据缓存。
using System;
using System.Collections;
using System.Data;
using System.Reflection;
using System.Threading;

namespace Microsoft.ApplicationBlocks.SmartClient.Offline
{
	/// <summary>
	/// 在线代理：程序集名、类型名、方法名
	/// </summary>
	public class OnlineProxyContext
	{
		public readonly string AssemblyName;
		public readonly string TypeName;
		public readonly string MethodName;

		public OnlineProxyContext(string AssemblyName, string TypeName, string MethodName)
		{
			this.AssemblyName = AssemblyName;
			this.TypeName = TypeName;
			this.MethodName = MethodName;
		}
	}

	/// <summary>
	/// 请求完成后服务代理要调用的方法名
	/// </summary>
	public class ServiceAgentContext
	{
		public readonly string MethodName;

		public ServiceAgentContext(string MethodName)
		{
			this.MethodName = MethodName;
		}
	}

	public class Payload
	{
		private OnlineProxyContext onlineProxyContext;
		private Guid serviceAgentGuid;
		private ServiceAgentContext serviceAgentContext;
		private object requestData;
		private object results;
		private Exception failureReason;

		public Payload(OnlineProxyContext OnlineProxyContext, Guid ServiceAgentGuid, ServiceAgentContext ServiceAgentContext, object RequestData)
		{
			onlineProxyContext = OnlineProxyContext;
			serviceAgentGuid = ServiceAgentGuid;
			serviceAgentContext = ServiceAgentContext;
			requestData = RequestData;
		}

		public OnlineProxyContext OnlineProxyContext { get { return onlineProxyContext; } }
		public Guid ServiceAgentGuid { get { return serviceAgentGuid; } }
		public ServiceAgentContext ServiceAgentContext { get { return serviceAgentContext; } }
		public Exception FailureReason { get { return failureReason; } }
		public bool Success { get { return failureReason == null; } }

		public object RequestData
		{
			get { return requestData; }
		}

		public object Results
		{
			get { return results; }
			set { results = value; }
		}

		public void RecordFailure(Exception Reason)
		{
			failureReason = Reason;
		}

		public void ClearResults()
		{
			results = null;
		}

		// 入队时请求保存自己的一份请求数据，调用者以后怎么改它都不影响排队的请求
		internal void FuZhiQingQiu()
		{
			DataSet shuJu = requestData as DataSet;
			if (shuJu != null)
			{
				requestData = shuJu.Copy();
			}
		}
	}

	/// <summary>
	/// 参考数据的定义：键、保持时间（秒）、取数据的在线代理
	/// </summary>
	public class ReferenceDataDefinition
	{
		private string originalKey;
		private int expiration;
		private OnlineProxyContext onlineProxyContext;
		private bool dirty = false;

		public ReferenceDataDefinition(string Key, int ExpirationSeconds, OnlineProxyContext OnlineProxyContext)
		{
			originalKey = Key;
			expiration = ExpirationSeconds;
			onlineProxyContext = OnlineProxyContext;
		}

		public string OriginalKey { get { return originalKey; } }
		public int Expiration { get { return expiration; } }
		public OnlineProxyContext OnlineProxyContext { get { return onlineProxyContext; } }

		public bool Dirty
		{
			get { return dirty; }
			set { dirty = value; }
		}
	}

	public class ReferenceCacheDataPayload : Payload
	{
		private ReferenceDataDefinition dataDefinition;
		private bool refreshMessage;

		public ReferenceCacheDataPayload(ReferenceDataDefinition DataDefinition, Guid ServiceAgentGuid, ServiceAgentContext ServiceAgentContext, bool RefreshMessage)
			: base(DataDefinition.OnlineProxyContext, ServiceAgentGuid, ServiceAgentContext, null)
		{
			dataDefinition = DataDefinition;
			refreshMessage = RefreshMessage;
		}

		public ReferenceDataDefinition DataDefinition { get { return dataDefinition; } }

		public bool IsRefreshMessage()
		{
			return refreshMessage;
		}

		public void UpdateDataToReturn(object ShuJu)
		{
			Results = ShuJu;
		}
	}

	/// <summary>
	/// 参考数据缓存，按键保存
	/// </summary>
	public class ReferenceDataCache
	{
		private Hashtable shuJu = Hashtable.Synchronized(new Hashtable());
		private Hashtable dingYi = Hashtable.Synchronized(new Hashtable());

		public void Store(ReferenceDataDefinition DataDefinition, object Data)
		{
			dingYi[DataDefinition.OriginalKey] = DataDefinition;
			shuJu[DataDefinition.OriginalKey] = Data;
		}

		public object Retrieve(string Key)
		{
			return shuJu[Key];
		}

		public void MarkAsClean(string Key)
		{
			ReferenceDataDefinition yiDingYi = dingYi[Key] as ReferenceDataDefinition;
			if (yiDingYi != null)
			{
				yiDingYi.Dirty = false;
			}
		}
	}

	public class DataLoaderManager
	{
		private PayloadConsumer payloadConsumer;

		internal DataLoaderManager(PayloadConsumer PayloadConsumer)
		{
			payloadConsumer = PayloadConsumer;
		}

		/// <summary>
		/// 为这个参考数据定义排一个取数据的请求
		/// </summary>
		public void LoadData(Guid ServiceAgentGuid, ServiceAgentContext ServiceAgentContext, ReferenceDataDefinition DataDefinition)
		{
			payloadConsumer.Enqueue(new ReferenceCacheDataPayload(DataDefinition, ServiceAgentGuid, ServiceAgentContext, false));
		}
	}

	/// <summary>
	/// 请求队列：在线时后台线程逐个调用在线代理，结果交给服务代理；离线时等待
	/// </summary>
	public class PayloadConsumer
	{
		private OfflineBlockBuilder builder;
		/// <summary>
		/// Held only in memory, so queued requests are lost when the process ends; the real block
		/// can keep its queue in durable stores such as message queuing or a database.
		/// </summary>
		private Queue duiLie = new Queue();
		private Thread gongZuo = null;
		private bool zaiXian = false;
		private bool tingZhi = false;

		internal PayloadConsumer(OfflineBlockBuilder Builder)
		{
			builder = Builder;
		}

		public void Enqueue(Payload QingQiu)
		{
			QingQiu.FuZhiQingQiu();
			lock (duiLie)
			{
				duiLie.Enqueue(QingQiu);
				Monitor.PulseAll(duiLie);
			}
		}

		internal void LianJieBianHua(object sender, ConnectionStateChangedEventArgs args)
		{
			lock (duiLie)
			{
				zaiXian = args.CurrentState == ConnectionState.Online;
				Monitor.PulseAll(duiLie);
			}
		}

		internal void KaiShi()
		{
			lock (duiLie)
			{
				if (gongZuo != null)
				{
					return;
				}
				tingZhi = false;
				gongZuo = new Thread(new ThreadStart(GongZuo));
				gongZuo.IsBackground = true;
				gongZuo.Name = "离线块请求线程";
				gongZuo.Start();
			}
		}

		internal void TingZhi()
		{
			Thread xianCheng;
			lock (duiLie)
			{
				tingZhi = true;
				Monitor.PulseAll(duiLie);
				xianCheng = gongZuo;
				gongZuo = null;
			}
			if (xianCheng != null && xianCheng != Thread.CurrentThread)
			{
				xianCheng.Join(3000);
			}
		}

		private void GongZuo()
		{
			while (true)
			{
				Payload qingQiu;
				lock (duiLie)
				{
					while (!tingZhi && (!zaiXian || duiLie.Count == 0))
					{
						Monitor.Wait(duiLie);
					}
					if (tingZhi)
					{
						return;
					}
					qingQiu = (Payload)duiLie.Dequeue();
				}
				ChuLi(qingQiu);
			}
		}

		private void ChuLi(Payload QingQiu)
		{
			Payload jieGuo = QingQiu;
			try
			{
				OnlineProxyContext daiLi = QingQiu.OnlineProxyContext;
				Type leiXing = Assembly.Load(daiLi.AssemblyName).GetType(daiLi.TypeName, true);
				object duiXiang = Activator.CreateInstance(leiXing);
				jieGuo = (Payload)leiXing.GetMethod(daiLi.MethodName, new Type[] { typeof(Payload) }).Invoke(duiXiang, new object[] { QingQiu });
			}
			catch (TargetInvocationException e)
			{
				QingQiu.RecordFailure(e.InnerException);
			}
			catch (Exception e)
			{
				QingQiu.RecordFailure(e);
			}

			ServiceAgent daiBiao = builder.ZhaoDaiLi(jieGuo.ServiceAgentGuid);
			try
			{
				if (daiBiao == null)
				{
					if (!jieGuo.Success)
					{
						builder.FailsafeServiceAgent.BaoGao(jieGuo);
					}
				}
				else if (jieGuo.Success)
				{
					daiBiao.FanHui(jieGuo);
				}
				else
				{
					daiBiao.ReportError(jieGuo);
				}
			}
			catch (Exception e)
			{
				jieGuo.RecordFailure(e is TargetInvocationException ? e.InnerException : e);
				builder.FailsafeServiceAgent.BaoGao(jieGuo);
			}
		}
	}
}
