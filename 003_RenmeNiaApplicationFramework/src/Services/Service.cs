/*
 * Keeps a static list of services and fans calls out to each of them. Init adds the subscription
 * service only under subscription licensing, and adds nothing in SVG-only output or test SVG
 * directory runs. Service supplies the defaults that subclasses override.
 */
using System;
using System.Collections.Generic;

namespace RenmeNia.ApplicationFramework.Services
{
    public class ServiceManager
    {
        /// <summary>
        /// Both the static methods and the Instance.ServiceList property share this list.
        /// </summary>
        private static readonly List<Service> _services = new List<Service>();
        private static readonly Lazy<ServiceManager> _Instance = new Lazy<ServiceManager>(() => new ServiceManager());

        public static ServiceManager Instance => _Instance.Value;
        public List<Service> ServiceList => _services;

        private ServiceManager()
        {
        }

        public static void Init()
        {
            if (Public.Ino.PrintDiagramSvgOnly || Public.Ino.TestSVGDirectory != null)
            {
                return;
            }
            if (RenmeNia.Util.LicenseManager.IsSubscription)
            {
                _services.Add((Service)SubscriptionService.Instance);
            }
        }

        /// <summary>
        /// Services are asked in the order they were added, stopping at the first false. An empty
        /// list gives true.
        /// </summary>
        public static bool CheckRegistration(Action turnOffSplash)
        {
            foreach (Service service in _services)
            {
                if (!service.CheckRegistration(turnOffSplash))
                {
                    return false;
                }
            }
            return true;
        }

        public static void XShellAction(ServiceAction action)
        {
            foreach (Service service in _services)
            {
                service.XShellAction(action);
            }
        }
    }

    public class Service
    {
        internal Service()
        {
        }

        /// <summary>
        /// By default the base class fails the registration check.
        /// </summary>
        internal virtual bool CheckRegistration(Action turnOffSplash)
        {
            return false;
        }

        /// <summary>
        /// The base class returns an empty string, which the login dialogs treat as a successful
        /// login.
        /// </summary>
        internal virtual string CheckLogin(string user, string pwd, out string infoText)
        {
            infoText = null;
            return string.Empty;
        }

        internal virtual void XShellAction(ServiceAction action)
        {
        }
    }
}
