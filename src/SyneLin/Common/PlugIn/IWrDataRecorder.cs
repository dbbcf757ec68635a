/*
 * Contract for a recorder tied to a contract id: Open sets the id, then reads, saves, corrections
 * and self-modifications report back through callbacks (most of them optional), and an event
 * signals undo/redo.
 */
using System;
using System.Collections.Generic;
using Unity;

namespace SyneLin.Common.PlugIn
{
  public interface IWrDataRecorder
  {
    IUnityContainer Context { get; }

    IDalWsDataRecorder DalRecorder { get; }

    bool IsOpened { get; }

    string ContractId { get; }

    void Open(string contractId);

    void Break(Action callback = null);

    void Save(bool validate = false, Action<bool> callback = null);

    void ReadData(string idRead, Action callback = null);

    void CorrectData(string idCorrect, List<Tuple<string, int>> list, Action<bool> calback);

    void CorrectData(string idCorrect, Action<bool> calback);

    /// <summary>
    /// The generic overload takes typed data, and the next overload takes raw bytes.
    /// </summary>
    void SelfModification<DM>(string idModif, DM dataModif, Action<SelfModifResult> calback = null) where DM : class;

    void SelfModification(string idModif, byte[] dataModif, Action<SelfModifResult> calback = null);

    event AfterApplyUndoRedoDelegate AfterUndoRedo;
  }
}
