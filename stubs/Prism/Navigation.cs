// Stand-in for Prism's Microsoft.Practices.Prism.Mvvm navigation over a XAML Frame, which can't run
// here: the shown page is kept in memory.
namespace Microsoft.Practices.Prism.Mvvm.Interfaces
{
    using System.Collections.Generic;
    using Windows.UI.Xaml.Navigation;

    /// <summary>
    /// Navigates between the pages of the app.
    /// </summary>
    public interface INavigationService
    {
        /// <summary>
        /// Shows a page.
        /// </summary>
        /// <param name="pageToken">The page's token.</param>
        /// <param name="parameter">The parameter handed to the page.</param>
        void Navigate(string pageToken, object parameter);
    }

    /// <summary>
    /// A page's data that is told when it is shown and left.
    /// </summary>
    public interface INavigationAware
    {
        /// <summary>
        /// Called when the page is shown.
        /// </summary>
        /// <param name="navigationParameter">The parameter handed to the page.</param>
        /// <param name="navigationMode">The kind of navigation.</param>
        /// <param name="viewModelState">A state dictionary.</param>
        void OnNavigatedTo(object navigationParameter, NavigationMode navigationMode, Dictionary<string, object> viewModelState);

        /// <summary>
        /// Called when the page is left.
        /// </summary>
        /// <param name="viewModelState">A state dictionary.</param>
        /// <param name="suspending">Whether the app is being suspended.</param>
        void OnNavigatedFrom(Dictionary<string, object> viewModelState, bool suspending);
    }
}

namespace Microsoft.Practices.Prism.Mvvm
{
    using System;
    using System.Collections.Generic;
    using Interfaces;
    using Windows.UI.Xaml.Navigation;

    /// <summary>
    /// Keeps the shown page in memory in place of a XAML Frame.
    /// </summary>
    public class FrameNavigationService : INavigationService
    {
        private readonly Func<string, object, object> _resolvePage;

        /// <summary>
        /// Initializes a new instance of the <see cref="FrameNavigationService"/> class.
        /// </summary>
        /// <param name="resolvePage">Gives the data of a page from its token and parameter.</param>
        public FrameNavigationService(Func<string, object, object> resolvePage)
        {
            if (resolvePage == null)
            {
                throw new ArgumentNullException(nameof(resolvePage));
            }

            _resolvePage = resolvePage;
        }

        /// <summary>
        /// Gets the token of the shown page.
        /// </summary>
        public string CurrentPageToken { get; private set; }

        /// <summary>
        /// Gets the data of the shown page.
        /// </summary>
        public object Content { get; private set; }

        /// <summary>
        /// Shows a page.
        /// </summary>
        /// <param name="pageToken">The page's token.</param>
        /// <param name="parameter">The parameter handed to the page.</param>
        public void Navigate(string pageToken, object parameter)
        {
            object content = _resolvePage(pageToken, parameter);
            (Content as INavigationAware)?.OnNavigatedFrom(new Dictionary<string, object>(), false);
            CurrentPageToken = pageToken;
            Content = content;
            (content as INavigationAware)?.OnNavigatedTo(parameter, NavigationMode.New, new Dictionary<string, object>());
        }
    }
}
