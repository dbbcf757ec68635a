/*
 * Defines an async source of data snapshots and of picture bytes looked up by Guid.
 */
using System;
using System.Threading.Tasks;

namespace PrideZa.ConDesignProposer.Common;

public interface IConDesignDataSource
{
    Task<IConDesignDataSnapshot> GetDataSnapshotAsync(bool refreshData);

    bool CanGetPicture(Guid pictureId);

    Task<byte[]> GetPictureAsync(Guid pictureId);
}
