/*
 * Adapts a ServiceContainer to the IServiceLocator interface. RegisterInstanceAs stores one object
 * per type, and every lookup resolves by type alone, ignoring any key.
 */
using System;
using CommonServiceLocator;
using System.Collections.Generic;
using System.ComponentModel.Design;

namespace BrimeVo.Services
{
    public class BridaRel : IServiceLocator
    {
        readonly ServiceContainer container = new ServiceContainer();

        /// <summary>
        /// Always yields a one-element sequence. If nothing is registered for the type, that
        /// element is null and the sequence is not empty.
        /// </summary>
        public IEnumerable<object> GetAllInstances(Type serviceType)
        {
            return new[] { container.GetService(serviceType) };
        }

        public IEnumerable<TService> GetAllInstances<TService>()
        {
            return new[] { (TService)container.GetService(typeof(TService)) };
        }

        public object GetInstance(Type serviceType)
        {
            return container.GetService(serviceType);
        }

        /// <summary>
        /// The key is dropped, so named registrations are not told apart.
        /// </summary>
        public object GetInstance(Type serviceType, string key)
        {
            return GetInstance(serviceType);
        }

        public TService GetInstance<TService>()
        {
            return (TService)container.GetService(typeof(TService));
        }

        public TService GetInstance<TService>(string key)
        {
            return GetInstance<TService>();
        }

        public object GetService(Type serviceType)
        {
            return container.GetService(serviceType);
        }

        /// <summary>
        /// Registers under typeof(T), not under the instance's runtime type. ServiceContainer
        /// throws ArgumentException if T is already registered.
        /// </summary>
        public void RegisterInstanceAs<T>(object instance)
        {
            container.AddService(typeof(T), instance);
        }
    }
}
