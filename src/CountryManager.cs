using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The countries a player can pick: the StringsKeys from Argentina to China, whose values are
/// the country ids.
/// </summary>
public class CountryManager
{
    private static readonly CountryManager _instance = new CountryManager();

    private IList<StringsKeys> _sortedCountries;

    private CountryManager()
    {
    }

    public static CountryManager Instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// Sorted by name in the player's language, built on first use.
    /// </summary>
    public IList<StringsKeys> SortedCountries
    {
        get
        {
            if (_sortedCountries == null)
            {
                _sortedCountries = Enumerable.Range((int)StringsKeys.Argentina, StringsKeys.China - StringsKeys.Argentina + 1)
                    .Select(id => (StringsKeys)id)
                    .OrderBy(country => Strings.Get(country))
                    .ToList();
            }
            return _sortedCountries;
        }
    }
}
