using Mono.Addins;

using Allabex.DWH2.Addin;

[assembly: Addin(DWHAddinConstants.ID, DWHAddinConstants.VERSION)]
[assembly: AddinName(DWHAddinConstants.NAME)]
[assembly: AddinDescription(DWHAddinConstants.SHORT_DESCRIPTION)]
[assembly: AddinDependency("Allabex.Core", DWHAddinConstants.MINIMAL_COMPLEX_VERSION)]
