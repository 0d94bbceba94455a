// The marker enums of this ERP client stand once, in Zendelin/Constants/Enums.cs; the Lorriria copy reads them from there.
global using GrlAreas = Shared.Integration.Zendelin.Constants.GrlAreas;
global using EntMarkers = Shared.Integration.Zendelin.Constants.EntMarkers;
global using FregMarkers = Shared.Integration.Zendelin.Constants.FregMarkers;
global using IdentMarkers = Shared.Integration.Zendelin.Constants.IdentMarkers;
global using NaciMarkers = Shared.Integration.Zendelin.Constants.NaciMarkers;
global using PaisMarkers = Shared.Integration.Zendelin.Constants.PaisMarkers;
global using PostalMarkers = Shared.Integration.Zendelin.Constants.PostalMarkers;
global using SitiosMarkers = Shared.Integration.Zendelin.Constants.SitiosMarkers;
global using TpMorMarkers = Shared.Integration.Zendelin.Constants.TpMorMarkers;
global using GrlEntMarkers = Shared.Integration.Zendelin.Constants.GrlEntMarkers;
global using GrlFregMarkers = Shared.Integration.Zendelin.Constants.GrlFregMarkers;
global using GrlIdentMarkers = Shared.Integration.Zendelin.Constants.GrlIdentMarkers;
global using GrlNaciMarkers = Shared.Integration.Zendelin.Constants.GrlNaciMarkers;
global using GrlPaisMarkers = Shared.Integration.Zendelin.Constants.GrlPaisMarkers;
global using GrlPostalMarkers = Shared.Integration.Zendelin.Constants.GrlPostalMarkers;
global using GrlSitiosMarkers = Shared.Integration.Zendelin.Constants.GrlSitiosMarkers;
global using GrlTpMorMarkers = Shared.Integration.Zendelin.Constants.GrlTpMorMarkers;
