/*
 * Runs a WCF self-host for PersonService after setting up the container with a transient lifecycle
 * and the PersonsEntities connection name, and serves until Enter is pressed. CreateHost attaches
 * ContainerInstanceProvider as a service behavior. When the host opens, that behavior installs
 * itself as the instance provider of every endpoint, so each call's service object comes from the
 * container rather than from WCF. Bootstrapper.Init therefore has to run before any host opens.
 */
using Core.IServices;
using DI;
using Services;
using StructureMap.Pipeline;
using System;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Threading;

namespace Host
{
    public static class Program
    {
        public static void Main()
        {
            Bootstrapper.Init(new TransientLifecycle(), "name=PersonsEntities");
            using (var host = CreateHost())
            {
                host.Open();
                Console.WriteLine("Serving IPersonService at {0}; Enter stops", host.BaseAddresses[0]);
                // ReadLine gives null when standard input is at its end, for example when input is
                // redirected, and the host then sleeps forever rather than closing at once.
                if (Console.ReadLine() == null)
                    Thread.Sleep(Timeout.Infinite);
            }
        }

        /// <summary>
        /// PersonService with the endpoint that the config file gives
        /// </summary>
        public static ServiceHost CreateHost()
        {
            var host = new ServiceHost(typeof(PersonService));
            // Added before Open, so WCF calls ApplyDispatchBehavior while the host opens.
            host.Description.Behaviors.Add(new ContainerInstanceProvider());
            return host;
        }
    }

    /// <summary>
    /// Takes each call's instance from the container, woven with its aspects
    /// </summary>
    public class ContainerInstanceProvider : IServiceBehavior, IInstanceProvider
    {
        /// <summary>
        /// Runs during Open, once the channel dispatchers exist; setting the provider on every
        /// endpoint's runtime means WCF never constructs PersonService itself.
        /// </summary>
        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            foreach (ChannelDispatcher dispatcher in serviceHostBase.ChannelDispatchers)
                foreach (var endpoint in dispatcher.Endpoints)
                    endpoint.DispatchRuntime.InstanceProvider = this;
        }

        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {
        }

        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
        }

        public object GetInstance(InstanceContext instanceContext)
        {
            // The InstanceContext is not used; each call asks the container afresh.
            return Bootstrapper.Resolve<IPersonService>();
        }

        public object GetInstance(InstanceContext instanceContext, Message message)
        {
            return GetInstance(instanceContext);
        }

        public void ReleaseInstance(InstanceContext instanceContext, object instance)
        {
        }
    }
}
