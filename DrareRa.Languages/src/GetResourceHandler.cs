/*
 * Delegate signature for fetching a resource value by resx name, key and culture.
 */
using System.Globalization;
using System.Resources;

namespace DrareRa.Languages {

    public delegate object GetResourceHandler(string resxName, string key, CultureInfo culture);

}
