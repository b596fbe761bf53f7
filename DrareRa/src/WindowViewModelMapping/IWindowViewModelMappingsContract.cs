namespace DrareRa.WindowViewModelMapping
{
    using System;

    /// <summary>
    /// An <see cref="IWindowViewModelMappings"/> implementation that defines the code contracts
    /// that hold true for the <see cref="IWindowViewModelMappings"/> interface.
    /// </summary>
    abstract class IWindowViewModelMappingsContract : IWindowViewModelMappings
    {
        /// <summary>
        /// Gets the type of window used to host the specified view model type.
        /// </summary>
        /// <param name="viewModelType">Type of the view model to retrieve the window type for.</param>
        /// <returns>Type of the window used to host the specified view model type.</returns>
        public Type GetWindowTypeFromViewModelType(Type viewModelType)
        {
#pragma warning disable CS8603 // Possible null reference return.
            // Returns null for every type and Register stores nothing; it only describes the
            // interface contract.
            return default;
#pragma warning restore CS8603 // Possible null reference return.
        }

        /// <summary>
        /// Registers the specified view model to its corresponding window.
        /// </summary>
        /// <param name="viewModelType">Type of the view model to register the window type against.</param>
        /// <param name="viewType">Type of the view to register against the view model.</param>
        public void Register(Type viewModelType, Type viewType)
        {
        }
    }
}
