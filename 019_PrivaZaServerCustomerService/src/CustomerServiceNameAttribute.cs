/*
 * Class attribute holding one service name, which is read back only through ToString.
 */
using System;

namespace PrivaZa.Server.CustomerService
{
    /// <summary>
    /// AllowMultiple stays at its default, so a class carries at most one of these.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class CustomerServiceNameAttribute : Attribute
    {
        public CustomerServiceNameAttribute(String serviceName)
        {
            _serviceName = serviceName;
        }

        public override String ToString()
        {
            return _serviceName;
        }

        private String _serviceName;
    }
}
