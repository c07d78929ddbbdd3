/*
 * Reads the local computer's name for ProductUpdateService, which sends it hashed with each
 * request.
 */
using System;

namespace AccountRight.UpdateServices
{
    public class EnvironmentWrapper : IEnvironmentWrapper
    {
        public string MachineName
        {
            get { return Environment.MachineName; }
        }
    }
}
