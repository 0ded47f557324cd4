using System;

/// <summary>
/// The device's location as the geo lookup answers it; country and continent are filled from the
/// bundled country list (CountryModel).
/// </summary>
[Serializable]
public struct GeoJson
{
    public string @as;
    public string countryCode;
    public string country;
    public string continent;
}

/// <summary>
/// The bundled country list (Resources/configs/eq/data, decrypted into {"Data": [...]}).
/// </summary>
[Serializable]
public struct RootCountryObject
{
    public CountryData[] Data;

    [Serializable]
    public struct CountryData
    {
        public string iso_2;
        public string name_en;
        public string continent;
    }
}
