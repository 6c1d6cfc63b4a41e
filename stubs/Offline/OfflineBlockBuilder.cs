// 替身：代替 Microsoft.ApplicationBlocks.SmartClient.Offline（离线应用程序块，没有包可以取得）。
// 只有乡级系统调用的成员：连接管理（在线/离线）、请求队列和后台工作线程、服务代理、参考数据的加载和缓存。
using System;
using System.Collections;
using System.Reflection;
using System.Threading;

namespace Microsoft.ApplicationBlocks.SmartClient.Offline
{
	public enum ConnectionState
	{
		Offline,
		Online
	}

	public delegate void ConnectionStateChangedEventHandler(object sender, ConnectionStateChangedEventArgs args);

	public delegate void MethodExecutionFailureReportEventHandler(object sender, MethodExecutionFailureReportEventArgs args);

	public class ConnectionStateChangedEventArgs : EventArgs
	{
		private ConnectionState currentState;

		public ConnectionStateChangedEventArgs(ConnectionState CurrentState)
		{
			currentState = CurrentState;
		}

		public ConnectionState CurrentState
		{
			get { return currentState; }
		}
	}

	public class MethodExecutionFailureReportEventArgs : EventArgs
	{
		private Payload payload;

		public MethodExecutionFailureReportEventArgs(Payload Payload)
		{
			payload = Payload;
		}

		public Payload Payload
		{
			get { return payload; }
		}
	}

	/// <summary>
	/// 一个进程一个：连接管理器、请求队列、服务代理登记、参考数据
	/// </summary>
	public class OfflineBlockBuilder : IDisposable
	{
		private static OfflineBlockBuilder instance = null;
		private static readonly object suo = new object();

		private ConnectionManager connectionManager = new ConnectionManager();
		private PayloadConsumer payloadConsumer;
		private DataLoaderManager dataLoaderManager;
		private ReferenceDataCache referenceDataCache = new ReferenceDataCache();
		private FailsafeServiceAgent failsafeServiceAgent = new FailsafeServiceAgent();
		private Hashtable serviceAgents = Hashtable.Synchronized(new Hashtable());

		private OfflineBlockBuilder()
		{
			payloadConsumer = new PayloadConsumer(this);
			dataLoaderManager = new DataLoaderManager(payloadConsumer);
			connectionManager.ConnectionStateChangedEvent += new ConnectionStateChangedEventHandler(payloadConsumer.LianJieBianHua);
		}

		public static OfflineBlockBuilder Instance
		{
			get
			{
				lock (suo)
				{
					if (instance == null)
					{
						instance = new OfflineBlockBuilder();
					}
					return instance;
				}
			}
		}

		public ConnectionManager ConnectionManager { get { return connectionManager; } }
		public PayloadConsumer PayloadConsumer { get { return payloadConsumer; } }
		public DataLoaderManager DataLoaderManager { get { return dataLoaderManager; } }
		public ReferenceDataCache ReferenceDataCache { get { return referenceDataCache; } }
		public FailsafeServiceAgent FailsafeServiceAgent { get { return failsafeServiceAgent; } }

		internal void DengJi(ServiceAgent Agent)
		{
			serviceAgents[Agent.Guid] = Agent;
		}

		internal ServiceAgent ZhaoDaiLi(Guid AgentGuid)
		{
			return serviceAgents[AgentGuid] as ServiceAgent;
		}

		/// <summary>
		/// 启动连接管理器（在线）和后台工作线程
		/// </summary>
		public void Start()
		{
			payloadConsumer.KaiShi();
			// Goes online unconditionally; the real block's connection manager gets its state from
			// a configured connection detection strategy.
			connectionManager.GoOnline();
		}

		/// <summary>
		/// 停止后台工作线程
		/// </summary>
		public void Dispose()
		{
			payloadConsumer.TingZhi();
		}
	}

	public class ConnectionManager
	{
		private ConnectionState connectionState = ConnectionState.Offline;

		public event ConnectionStateChangedEventHandler ConnectionStateChangedEvent;

		public ConnectionState ConnectionState
		{
			get { return connectionState; }
		}

		public void GoOnline()
		{
			GaiBian(ConnectionState.Online);
		}

		public void GoOffline()
		{
			GaiBian(ConnectionState.Offline);
		}

		// 状态真的改变时，在调用的线程上发出事件
		private void GaiBian(ConnectionState XinZhuangTai)
		{
			if (connectionState == XinZhuangTai)
			{
				return;
			}
			connectionState = XinZhuangTai;
			ConnectionStateChangedEventHandler shiJian = ConnectionStateChangedEvent;
			if (shiJian != null)
			{
				shiJian(this, new ConnectionStateChangedEventArgs(XinZhuangTai));
			}
		}
	}

	public class FailsafeServiceAgent
	{
		public event MethodExecutionFailureReportEventHandler ErrorEvent;

		internal void BaoGao(Payload Payload)
		{
			MethodExecutionFailureReportEventHandler shiJian = ErrorEvent;
			if (shiJian != null)
			{
				shiJian(this, new MethodExecutionFailureReportEventArgs(Payload));
			}
		}
	}

	/// <summary>
	/// 服务代理：每个有自己的 Guid，构造时登记到 OfflineBlockBuilder
	/// </summary>
	public abstract class ServiceAgent
	{
		private Guid guid = Guid.NewGuid();

		protected ServiceAgent()
		{
			OfflineBlockBuilder.Instance.DengJi(this);
		}

		public Guid Guid
		{
			get { return guid; }
		}

		public virtual void ReportError(Payload refPayload)
		{
		}

		// 把返回的请求交给代理的方法（ServiceAgentContext 指定的、参数为 Payload 的方法）
		internal void FanHui(Payload QingQiu)
		{
			MethodInfo fangFa = GetType().GetMethod(QingQiu.ServiceAgentContext.MethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[] { typeof(Payload) }, null);
			fangFa.Invoke(this, new object[] { QingQiu });
		}
	}
}
