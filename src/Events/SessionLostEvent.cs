namespace AllJoynExplorer.Events
{
    using System.Linq;
    using DeviceProviders;
    using Framework;
    using Framework.ComponentModel;
    using Framework.ComponentModel.Prism;
    using Microsoft.Practices.Prism.PubSubEvents;
    using ViewModels;

    /// <summary>
    /// Published when the session of a service is lost; the payload is the service.
    /// </summary>
    public class SessionLostEvent : PubSubEvent<IService>
    {
        /// <summary>
        /// Subscribes a page: while it is shown and belongs to the lost service, it goes back to the service list.
        /// </summary>
        /// <param name="page">The page's view model.</param>
        public void Subscribe(NavigationDependentViewModel page)
        {
            ValidateArgument.IsNotNull(page, nameof(page));
            Subscribe(service =>
            {
                if (page.IsNavigatedTo &&
                    ((IParentedObject)page).GetAncestors().OfType<BusServiceItemViewModel>().Any(i => i.Model == service))
                {
                    page.NavigationService.Navigate(PageTokens.BusServices, null);
                }
            });
        }
    }
}
