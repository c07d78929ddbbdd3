/*
 * Exposes the machine name through an interface, so callers need not read the environment
 * directly.
 */
using System;

namespace AccountRight.UpdateServices
{
    public interface IEnvironmentWrapper
    {
        //Environment stuff
        string MachineName { get;  }
    }
}
