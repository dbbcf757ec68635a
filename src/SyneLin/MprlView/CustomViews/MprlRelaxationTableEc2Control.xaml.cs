/*
 * Hosts the relaxation table editor and implements IViewModel commit and cancel over whatever is
 * in DataContext. Commit writes an MprlRelaxationTableEc2VM back through SaveToData, and Cancel
 * reloads it through LoadFromData. Model simply reads and writes DataContext.
 */
using GALVENO.UI.Common;
using SyneLin.MprlClient.ViewModel;
using System;
using System.Windows;

namespace SyneLin.MprlView.CustomViews;
public partial class MprlRelaxationTableEc2Control : ObjectPresentationControl, IViewModel
{
    public MprlRelaxationTableEc2Control()
    {
        InitializeComponent();
        this.DataContextChanged += OnDataContextChanged;
    }

    public bool Commit()
    {
        // Any DataContext that is not the relaxation view model commits as true, so a null or
        // different context never blocks a commit.
        return !(this.DataContext is MprlRelaxationTableEc2VM detailVM) || detailVM.SaveToData();
    }

    public void Cancel()
    {
        if (this.DataContext is MprlRelaxationTableEc2VM detailVM)
        {
            detailVM.LoadFromData();
        }
    }

    public object Model
    {
        get { return this.DataContext; }
        set { this.DataContext = value; }
    }

    private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        if (this.DataContext is MprlRelaxationTableEc2VM detailVM)
        { 
        }
    }

    private void OnRatioInserted(object sender, EventArgs e)
    {
    }

    private void OnDeltaInserted(object sender, EventArgs e)
    {
    }
}
