/*
 * Class attribute holding a service object string, which is read back through ToString.
 */
using System;

namespace PrivaZa.Server.CustomerService
{
    /// <summary>
    /// AllowMultiple lets one class list several service objects, one attribute each.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class CustomerServiceObjectAttribute : Attribute
    {
        public CustomerServiceObjectAttribute(String serviceObject)
        {
            _serviceObject = serviceObject;
        }

        public override String ToString()
        {
            return _serviceObject;
        }

        private String _serviceObject;
    }
}
