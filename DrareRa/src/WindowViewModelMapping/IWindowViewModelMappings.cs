/*
 * Maps view model types to the window types that display them, filled through Register.
 */
using System;

namespace DrareRa.WindowViewModelMapping
{
    public interface IWindowViewModelMappings
    {
        Type GetWindowTypeFromViewModelType(Type viewModelType);

        void Register(Type viewModelType, Type viewType);
    }
}
