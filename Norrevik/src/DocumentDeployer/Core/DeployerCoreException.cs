/*
 * Carries deployer failures, applying string.Format to the message and its string arguments when
 * the exception is built.
 */
using System;

namespace Norrevik.DocumentDeployer.Core
{
    public class DeployerCoreException : ApplicationException
    {
        public DeployerCoreException(string message, params string[] formatting)
            : base(string.Format(message, formatting))
        { }

        public DeployerCoreException(string message, Exception innerException, params string[] formatting)
            : base(string.Format(message, formatting), innerException)
        { }
    }
}
