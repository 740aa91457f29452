using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using CZCANSRVLib;

namespace ZENLELIO.MTB.MTBMonitor
{
    /// <summary>
    /// Lets a .mon file hold only the types that Save writes into it; any other type is refused
    /// before it is created.
    /// </summary>
    sealed class MonFileBinder : SerializationBinder
    {
        private static readonly Type[] m_Types = { typeof(List<MonitorMessage>), typeof(MonitorMessage), typeof(MonitorMessage[]), typeof(MessageType), typeof(CZCom_MonitorMode) };

        public override Type BindToType(string assemblyName, string typeName)
        {
            foreach (Type type in m_Types)
            {
                if (type.FullName == typeName && type.Assembly.GetName().Name == new AssemblyName(assemblyName).Name)
                    return type;
            }

            throw new SerializationException("A .mon file holds no " + typeName);
        }
    }
}
