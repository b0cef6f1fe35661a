[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("QuavaVan.Tests")]
