namespace DrareRa.WindowViewModelMapping
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Stores mapping for view models against their corresponding windows.
    /// </summary>
    public class WindowViewModelMappings : IWindowViewModelMappings
    {
#if !SILVERLIGHT
        /// <summary>
        /// Storage for mappings between view models and views.
        /// </summary>
        private IDictionary<Type, Type> mappings;

        /// <summary>
        /// Initializes a new instance of the <see cref="WindowViewModelMappings"/> class.
        /// </summary>
        public WindowViewModelMappings()
        {
            mappings = new Dictionary<Type, Type>();
        }

        /// <summary>
        /// Gets the type of window used to host the specified view model type.
        /// </summary>
        /// <param name="viewModelType">Type of the view model to retrieve the window type for.</param>
        /// <returns>Type of the window used to host the specified view model type.</returns>
        public Type GetWindowTypeFromViewModelType(Type viewModelType)
        {
            return mappings[viewModelType];
        }

        /// <summary>
        /// Registers the specified view model to its corresponding window.
        /// </summary>
        /// <param name="viewModelType">Type of the view model to register the window type against.</param>
        /// <param name="viewType">Type of the view to register against the view model.</param>
        public void Register(Type viewModelType, Type viewType)
        {
            mappings.Add(viewModelType, viewType);
        }
#endif
    }
}
