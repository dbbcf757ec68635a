/*
 * Declares contracts for a search control and for the model that holds its query text.
 */
using System.Windows;
using System.Windows.Controls;

namespace SyneLin.WsBase.Controls.Ws
{
    public interface ISearchBox
    {
        void SearchQuery(object parameter);
        void ClearQuery(object parameter);
    }

    public interface ISearchBoxModel
    {
        string Query { get; set; }

    }
}
