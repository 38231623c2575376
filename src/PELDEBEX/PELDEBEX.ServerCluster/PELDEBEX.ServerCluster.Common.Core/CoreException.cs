/*
 * Exception that carries an ErrorCode and uses the code's string form as its message, so handlers
 * can read either one.
 */
using System;
using PELDEBEX.ServerCluster.Database;

namespace PELDEBEX.ServerCluster.Common
{
	[Serializable]
	public class CoreException : Exception
	{
		private readonly ErrorCode m_errorCode;

		public CoreException(ErrorCode errorCode) : base(errorCode.ToString())
		{
			m_errorCode = errorCode;
		}

		public ErrorCode ErrorCode { get { return m_errorCode; } }
	}
}
