namespace AllJoynExplorer.Framework.ComponentModel.Prism
{
    using System.Collections.Generic;
    using Microsoft.Practices.Prism.Mvvm.Interfaces;
    using Unity;
    using Windows.UI.Xaml.Navigation;

    /// <summary>
    /// The base of the view models of pages that are told when they are shown and left.
    /// </summary>
    public abstract class NavigationDependentViewModel : ViewModelBase, INavigationAware
    {
        /// <summary>
        /// Gets or sets the navigation service, which the container gives.
        /// </summary>
        [Dependency]
        public INavigationService NavigationService { get; set; }

        /// <summary>
        /// Gets a value indicating whether the page is shown: navigated to and not yet from.
        /// </summary>
        internal bool IsNavigatedTo { get; private set; }

        void INavigationAware.OnNavigatedTo(object navigationParameter, NavigationMode navigationMode, Dictionary<string, object> viewModelState)
        {
            OnNavigatedTo(navigationParameter, navigationMode, viewModelState);
        }

        void INavigationAware.OnNavigatedFrom(Dictionary<string, object> viewModelState, bool suspending)
        {
            OnNavigatedFrom(viewModelState, suspending);
        }

        /// <summary>
        /// Called when this page is navigated to.
        /// </summary>
        /// <param name="navigationParameter">The parameter handed to the page.</param>
        /// <param name="navigationMode">The kind of navigation.</param>
        /// <param name="viewModelState">A state dictionary.</param>
        protected virtual void OnNavigatedTo(object navigationParameter, NavigationMode navigationMode, Dictionary<string, object> viewModelState)
        {
            IsNavigatedTo = true;
        }

        /// <summary>
        /// Called when this page is navigated from.
        /// </summary>
        /// <param name="viewModelState">A state dictionary.</param>
        /// <param name="suspending">Indicates whether the application is being suspended.</param>
        protected virtual void OnNavigatedFrom(Dictionary<string, object> viewModelState, bool suspending)
        {
            IsNavigatedTo = false;
        }
    }
}
