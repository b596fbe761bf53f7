/*
 * Keeps a process-wide static map from view-model types to view types, filled by Register and
 * cleared key by key by Unregister.
 */
using System;
using System.Collections.Generic;

namespace DrareRa.Windows {

	public class WindowViewLoaderService {
		static Dictionary<Type, Type> viewLocator;
		static WindowViewLoaderService() {
			viewLocator = new Dictionary<Type, Type>();
		}

		public static void Register(Type viewModelType, Type viewType) {
			// Dictionary.Add throws if the view-model type is already registered.
			viewLocator.Add(viewModelType, viewType);
		}

		public static void Unregister(Type viewModelType) {
			viewLocator.Remove(viewModelType);
		}

		public static void ShowWindow(object viewModel, object owner) {
		}
	}
}
