using System;
using PELDEBEX.ServerCluster.Database;

namespace PELDEBEX.ServerCluster.Common
{
	[Serializable]
	public class CoreException : Exception
	{
		private readonly ErrorCode m_errorCode;

		public ErrorCode ErrorCode { get { return m_errorCode; } }
	}
}
