global using static Xamarin.CommunityToolkit.Markup.GridRowsColumns;
