/*
 * Mutable header holding a name, table and element ids, and two table types. RaisePropertyChanged
 * is empty, so property changes raise no notifications.
 */
using System;
using SyneLin.MprlModel;

namespace PrideZa.MprlModelManufacturers;

public class MprlElementHeader : IMprlElementHeader
{
    public string Name { get; set; }

    public Guid DatabaseTableUniqueId { get; set; }

    public Guid UniqueElementId { get; set; }
    public TableContainerType ElementTableType { get; set; }

    public EfTableType DatabaseTableType { get; set; }

    public void RaisePropertyChanged(string name)
    {
    }
}
