/*
 * Exposes the trimmer view model's connection-detail and 2D scene state to WPF bindings. Captions,
 * picture sizes, image paths and image visibility are computed on each read from
 * MasterConnectionUMType, SelectedConnection and the image error and angle flags. Setters of those
 * source properties therefore read every dependent value first, assign the backing field, and then
 * raise OnPropertyChanged with before/after pairs. Scene2D is built on first read from GetModel()
 * and cached; its drag handlers write back into the model and then either call
 * DeleteResultsRedrawScene or clear the cache and raise Scene2D so the next read rebuilds it.
 * LoadArea, Scene2DSettingsStruts and Scene2DSettingsPointForce forward to Scene2DSettings and
 * read false while it is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelvilor.CalcController.Universal;
using Pelvilor.Common;
using Pelvilor.Common.Universal;
using Pelvilor.DataModel.Universal;
using Pelvilor.CalcController;
using System.Collections;
using CI.Geometry3D;
using System.Windows;
using System.Windows.Input;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel;
using MyToolkit.Mvvm;
using Pelvilor.Resources.Properties;
using Pelvilor.Common.Scene;

namespace Pelvilor.Universal.ViewModels
{
    internal partial class TrimmerViewModel : AbstractUniversalViewModel, IProfileTypeSettings
    {
        /// <summary>
        /// Changing the master connection type changes every caption, picture size and image
        /// property below, because they all branch on this value. The setter therefore notifies all
        /// of them, not only itself.
        /// </summary>
        public MasterConnectionUMType MasterConnectionUMType
        {
            get { return _MasterConnectionUMType; }
            set
            {
                if (_MasterConnectionUMType != value)
                {
                    // These snapshots must be taken before the field is assigned at the next step.
                    // The dependent getters read the field, so taking them afterwards would make
                    // each "before" equal its "after".
                    var before = MasterConnectionUMType;
                    var typeConnection01 = TypeConnection01;
                    var typeConnection02 = TypeConnection02;
                    var typeConnection03 = TypeConnection03;
                    var typeConnection04 = TypeConnection04;
                    var connectionPictureHeight = ConnectionPictureHeight;
                    var connectionPictureWidth = ConnectionPictureWidth;
                    var displayedImage01 = DisplayedImage01;
                    var displayedImage01Visible = DisplayedImage01Visible;
                    var displayedImage02 = DisplayedImage02;
                    var displayedImage02Visible = DisplayedImage02Visible;
                    var displayedImage03 = DisplayedImage03;
                    var displayedImage03Visible = DisplayedImage03Visible;
                    var displayedImage04 = DisplayedImage04;
                    var displayedImage04Visible = DisplayedImage04Visible;
                    _MasterConnectionUMType = value;
                    OnPropertyChanged(nameof(TypeConnection01), typeConnection01, TypeConnection01);
                    OnPropertyChanged(nameof(TypeConnection02), typeConnection02, TypeConnection02);
                    OnPropertyChanged(nameof(TypeConnection03), typeConnection03, TypeConnection03);
                    OnPropertyChanged(nameof(TypeConnection04), typeConnection04, TypeConnection04);
                    OnPropertyChanged(nameof(ConnectionPictureHeight), connectionPictureHeight, ConnectionPictureHeight);
                    OnPropertyChanged(nameof(ConnectionPictureWidth), connectionPictureWidth, ConnectionPictureWidth);
                    OnPropertyChanged(nameof(DisplayedImage01), displayedImage01, DisplayedImage01);
                    OnPropertyChanged(nameof(DisplayedImage01Visible), displayedImage01Visible, DisplayedImage01Visible);
                    OnPropertyChanged(nameof(DisplayedImage02), displayedImage02, DisplayedImage02);
                    OnPropertyChanged(nameof(DisplayedImage02Visible), displayedImage02Visible, DisplayedImage02Visible);
                    OnPropertyChanged(nameof(DisplayedImage03), displayedImage03, DisplayedImage03);
                    OnPropertyChanged(nameof(DisplayedImage03Visible), displayedImage03Visible, DisplayedImage03Visible);
                    OnPropertyChanged(nameof(DisplayedImage04), displayedImage04, DisplayedImage04);
                    OnPropertyChanged(nameof(DisplayedImage04Visible), displayedImage04Visible, DisplayedImage04Visible);
                    // The master type itself is announced last, after all fourteen dependent
                    // properties have been notified.
                    OnPropertyChanged(nameof(MasterConnectionUMType), before, MasterConnectionUMType);
                }
            }

        }

        /// <summary>
        /// Appends the fixed unit suffix to the backing field's default ToString text, so a stored
        /// 8 gives "8 mm". No rounding or culture-specific formatting is applied here.
        /// </summary>
        public string ThicknessOfPlate01
        {
            get
            {
                return thicknessOfPlate01.ToString() + " mm";
            }
        }

        public string ThicknessOfPlate02
        {
            get
            {
                return thicknessOfPlate02.ToString() + " mm";
            }
        }

        public string ThicknessOfPlate03
        {
            get
            {
                return thicknessOfPlate03.ToString() + " mm";
            }
        }

        public string ThicknessOfPlate04
        {
            get
            {
                return thicknessOfPlate04.ToString() + " mm";
            }
        }

        /// <summary>
        /// These read-only captions return their backing fields unchanged and raise nothing, so
        /// whatever assigns the fields has to notify the UI itself.
        /// </summary>
        public string TypeConnectionText01
        {
            get
            {
                return typeConnectionText01;
            }
        }
        public string TypeConnectionText02
        {
            get
            {
                return typeConnectionText02;
            }
        }
        public string TypeConnectionText03
        {
            get
            {
                return typeConnectionText03;
            }
        }
        public string TypeConnectionText04
        {
            get
            {
                return typeConnectionText04;
            }
        }

        /// <summary>
        /// The change is announced through both OnPropertyChanged and RaisePropertiesChanged before
        /// the model is updated. Listeners therefore run while SelectedConnection.Type still holds
        /// the old value.
        /// </summary>
        public ConnectionUMType ConnectionUMType
        {

            get { return _ConnectionUMType; }
            set
            {
                if (_ConnectionUMType != value)
                {
                    var before = this.ConnectionUMType;
                    _ConnectionUMType = value;
                    OnPropertyChanged(nameof(ConnectionUMType), before, ConnectionUMType);
                    RaisePropertiesChanged(new string[] { nameof(ConnectionUMType) });
                    // The enum is stored on the selected connection as its integer value and
                    // mirrored onto ConnectionResult. Both objects are dereferenced whenever the
                    // value actually changes.
                    SelectedConnection.Type = (int)_ConnectionUMType;
                    ConnectionResult.ConnectionUMType = _ConnectionUMType;
                }
            }
        }

        /// <summary>
        /// The getter prefixes a localized label to the raw name. The setter's ordinal check uses
        /// the raw name, but the before/after values sent to listeners are the prefixed display
        /// strings.
        /// </summary>
        public string ConnectionName
        {
            get { return Pelvilor.Resources.Properties.Resources.UM_ConnectionDetail + _ConnectionName; }
            set
            {
                if (String.Equals(_ConnectionName, value, StringComparison.Ordinal))
                {
                    return;
                }

                var before = this.ConnectionName;
                _ConnectionName = value;
                OnPropertyChanged(nameof(ConnectionName), before, ConnectionName);
                RaisePropertiesChanged(new string[] { nameof(ConnectionName) });
            }
        }


        /// <summary>
        /// Caption order for a rolled master type is rolled, notch, standard, reverse. For every
        /// other type it is standard, notch, reverse, reverse, so slots 03 and 04 show the same
        /// text.
        /// </summary>
        public string TypeConnection01
        {
            get
            {
                if (MasterConnectionUMType == MasterConnectionUMType.RolledConnection)
                {
                    return Pelvilor.Resources.Properties.Resources.UM_RolledConnection;
                }

                return Pelvilor.Resources.Properties.Resources.UM_StandardConnection;
            }
        }

        public string TypeConnection02
        {
            get
            {
                return Pelvilor.Resources.Properties.Resources.UM_ConnectionWithNotch;
            }
        }

        public string TypeConnection03
        {
            get
            {
                if (MasterConnectionUMType == MasterConnectionUMType.RolledConnection)
                {
                    return Pelvilor.Resources.Properties.Resources.UM_StandardConnection;

                }

                return Pelvilor.Resources.Properties.Resources.UM_ReverseConnection;

            }
        }

        public string TypeConnection04
        {
            get
            {
                return Pelvilor.Resources.Properties.Resources.UM_ReverseConnection;

            }
        }

        /// <summary>
        /// connectionTextWarning acts as a switch between the two texts: 0 shows this one and 1
        /// shows the warning. Any other value collapses both.
        /// </summary>
        public Visibility ConnectionTextNoWarning
        {
            get
            {
                if (connectionTextWarning == 0)
                {
                    return Visibility.Visible;
                }

                return Visibility.Collapsed;
            }
        }

        public Visibility ConnectionTextWarning
        {
            get
            {
                if (connectionTextWarning == 1)
                {
                    return Visibility.Visible;
                }

                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// The image is shown only when its path is non-empty and its error flag is false.
        /// DisplayedImage01 returns an empty path on errors and on unmatched types, so both cases
        /// collapse this image.
        /// </summary>
        public Visibility DisplayedImage01Visible
        {
            get
            {
                if (string.IsNullOrEmpty(DisplayedImage01) || DisplayedImage01Error)
                {
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }
        }

        /// <summary>
        /// DisplayedImage02 never returns an empty path, so in practice only DisplayedImage02Error
        /// hides this image.
        /// </summary>
        public Visibility DisplayedImage02Visible
        {
            get
            {
                if (string.IsNullOrEmpty(DisplayedImage02) || DisplayedImage02Error)
                {
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }
        }

        public Visibility DisplayedImage03Visible
        {
            get
            {
                if (string.IsNullOrEmpty(DisplayedImage03) || DisplayedImage03Error)
                {
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }
        }

        public Visibility DisplayedImage04Visible
        {
            get
            {
                if (string.IsNullOrEmpty(DisplayedImage04) || DisplayedImage04Error)
                {
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Worked values: a rolled type returns 300 when the selected connection has a next member,
        /// 120 when it has none, and 150 with no selection. Other types return 300 with a next
        /// member and 200 otherwise, including when there is no selection. The value depends on
        /// SelectedConnection, but within this class only the MasterConnectionUMType setter
        /// notifies it.
        /// </summary>
        public int ConnectionPictureHeight
        {
            get
            {
                if (MasterConnectionUMType == MasterConnectionUMType.RolledConnection)
                {
                    if (SelectedConnection == null)
                    {
                        return 150;
                    }

                    if (!string.IsNullOrEmpty(SelectedConnection.ConnectedMemberNext))
                    {
                        return 300;
                    }

                    return 120;
                }

                if (SelectedConnection == null)
                {
                    return 200;
                }

                if (!string.IsNullOrEmpty(SelectedConnection.ConnectedMemberNext))
                {
                    return 300;
                }

                return 200;
            }
        }

        /// <summary>
        /// Same branching as the height. A rolled type gives 300 with a next member and 200
        /// otherwise. Any other type gives 400 with a next member and 272 otherwise, so the same
        /// selection yields a wider picture outside the rolled type.
        /// </summary>
        public int ConnectionPictureWidth
        {
            get
            {
                if (MasterConnectionUMType == MasterConnectionUMType.RolledConnection)
                {
                    if (SelectedConnection == null)
                    {
                        return 200;
                    }

                    if (!string.IsNullOrEmpty(SelectedConnection.ConnectedMemberNext))
                    {
                        return 300;
                    }

                    return 200;
                }

                if (SelectedConnection == null)
                {
                    return 272;
                }

                if (!string.IsNullOrEmpty(SelectedConnection.ConnectedMemberNext))
                {
                    return 400;
                }

                return 272;
            }
        }

        /// <summary>
        /// The path is chosen by master type and then by UseTCAngle. TwoSideConnection also splits
        /// on DoubleProfile, which gives four possible paths. The rolled type returns its path even
        /// when DisplayedImage01Error is set.
        /// </summary>
        public string DisplayedImage01
        {
            get
            {

                switch (MasterConnectionUMType)
                {
                    case MasterConnectionUMType.OneSideConnection:
                        if (DisplayedImage01Error == false)
                        {
                            if (UseTCAngle)
                            {
                                return @"/ZalveVan;component/Images/5_TC_JEDNOSTRANNY_STANDARD.png";
                            }

                            return @"/ZalveVan;component/Images/1_UHELNIK_JEDNOSTRANNY_JEDNODUCHY.png";
                        }
                        break;
                    case MasterConnectionUMType.OneSideConnectionDouble:
                        if (DisplayedImage01Error == false)
                        {
                            if (UseTCAngle)
                            {
                                return @"/ZalveVan;component/Images/13_TC_JEDNOSTRANNY_ZDVOJENY.png";
                            }


                            return @"/ZalveVan;component/Images/9_UHELNIK_JEDNOSTRANNY_ZDVOJENY.png";
                        }
                        break;
                    case MasterConnectionUMType.TwoSideConnection:
                        if (DisplayedImage01Error == false)
                        {
                            if (DoubleProfile)
                            {
                                if (UseTCAngle)
                                {
                                    return @"/ZalveVan;component/Images/15_TC_OBOUSTRANNY_ZDVOJENY.png";
                                }

                                return @"/ZalveVan;component/Images/11_UHELNIK_OBOUSTRANNY_ZDVOJENY.png";
                            }
                            else
                            {
                                if (UseTCAngle)
                                {
                                    return @"/ZalveVan;component/Images/8_TC_OBOUSTRANNY.png";
                                }

                                return @"/ZalveVan;component/Images/4_UHELNIK_OBOUSTRANNY_JEDNODUCHY.png";
                            }
                        }
                        break;
                    case MasterConnectionUMType.RolledConnection:
                        return @"/ZalveVan;component/Images/Con041.png";
                }

                // Reached when the error flag is set or the type matches no case. The empty path
                // makes DisplayedImage01Visible return Collapsed.
                return "";
            }

        }

        /// <summary>
        /// Same selection as image 01, except that TwoSideConnection does not look at
        /// DoubleProfile. The rolled type returns a fixed path regardless of the error flag.
        /// </summary>
        public string DisplayedImage02
        {
            get
            {

                switch (MasterConnectionUMType)
                {
                    case MasterConnectionUMType.OneSideConnection:
                        if (DisplayedImage02Error == false)
                        {
                            if (UseTCAngle)
                            {
                                return @"/ZalveVan;component/Images/6_TC_JEDNOSTRANNY_NOTCH.png";
                            }

                            return @"/ZalveVan;component/Images/2_UHELNIK_JEDNOSTRANNY_JEDNODUCHY_NOTCH.png";
                        }
                        break;
                    case MasterConnectionUMType.OneSideConnectionDouble:
                        if (DisplayedImage02Error == false)
                        {
                            if (UseTCAngle)
                            {
                                return @"/ZalveVan;component/Images/14_TC_JEDNOSTRANNY_ZDVOJENY_NOTCH.png";
                            }

                            return @"/ZalveVan;component/Images/10_UHELNIK_JEDNOSTRANNY_ZDVOJENY_NOTCH.png";
                        }
                        break;
                    case MasterConnectionUMType.TwoSideConnection:
                        if (DisplayedImage02Error == false)
                        {
                            if (UseTCAngle)
                            {
                                return @"/ZalveVan;component/Images/16_TC_OBOUSTRANNY_ZDVOJENY_NOTCH.png";
                            }

                            return @"/ZalveVan;component/Images/12_UHELNIK_OBOUSTRANNY_ZDVOJENY_NOTCH.png";
                        }
                        break;
                    case MasterConnectionUMType.RolledConnection:
                        return @"/ZalveVan;component/Images/2_UHELNIK_JEDNOSTRANNY_JEDNODUCHY_NOTCH.png";
                }

                // Unlike image 01, the fallback is a non-empty path. Visibility for errors and
                // unmatched types therefore depends on DisplayedImage02Error alone.
                return @"/ZalveVan;component/Images/Con041.png";
            }
        }

        /// <summary>
        /// OneSideConnection ignores DisplayedImage03Error and picks its path from
        /// UseTCAngleReverse, not UseTCAngle. OneSideConnectionDouble has no case and falls through
        /// to the fallback path.
        /// </summary>
        public string DisplayedImage03
        {
            get
            {

                switch (MasterConnectionUMType)
                {
                    case MasterConnectionUMType.OneSideConnection:
                        if (UseTCAngleReverse)
                        {
                            return @"/ZalveVan;component/Images/7_TC_JEDNOSTRANNY_OBRACENY.png";
                        }

                        return @"/ZalveVan;component/Images/3_UHELNIK_JEDNOSTRANNY_JEDNODUCHY_OBRACENY.png";
                    
                    case MasterConnectionUMType.TwoSideConnection:
                        if (DisplayedImage03Error == false)
                        {
                            if (UseTCAngleReverse)
                            {
                                return @"/ZalveVan;component/Images/8_TC_OBOUSTRANNY.png";
                            }

                            return @"/ZalveVan;component/Images/4_UHELNIK_OBOUSTRANNY_JEDNODUCHY.png";
                        }
                        break;
                    case MasterConnectionUMType.RolledConnection:
                        return @"/ZalveVan;component/Images/1_UHELNIK_JEDNOSTRANNY_JEDNODUCHY.png";
                }

                return @"/ZalveVan;component/Images/Con041.png";
            }
        }

        /// <summary>
        /// Only the rolled type gets a dedicated fourth image. Every other type gets the fallback
        /// path, and no error flag is consulted.
        /// </summary>
        public string DisplayedImage04
        {
            get
            {

                if (MasterConnectionUMType == MasterConnectionUMType.RolledConnection )
                {
                    return @"/ZalveVan;component/Images/3_UHELNIK_JEDNOSTRANNY_JEDNODUCHY_OBRACENY.png";
                }

                return @"/ZalveVan;component/Images/Con041.png";
            }
        }

        /// <summary>
        /// Returns the view to the whole-model mode. Scene_SelectionChanged performs the same reset
        /// before checking the selected item.
        /// </summary>
        public void OnResetProfileType()
        {
            TrimmerViewModelEnum = TrimmerViewModelEnum.Whole;
        }

        /// <summary>
        /// The old value is captured before Set runs, so the following OnPropertyChanged call
        /// receives both the old and the new profile type.
        /// </summary>
        public ProfileType ProfileType
        {
            get { return _profileType; }
            set
            {
                if (_profileType == value)
                {
                    return;
                }
                var before = ProfileType;
                Set(ref _profileType, value);
                OnPropertyChanged(nameof(ProfileType), before, ProfileType);
            }
        }

        /// <summary>
        /// List&lt;T&gt; does not override Equals, so this is a reference comparison. A new list
        /// with identical items counts as a change, while items added to the current instance raise
        /// nothing.
        /// </summary>
        public List<ProfileType> ProfileTypes
        {
            get { return _profileTypes; }
            set
            {
                if (Equals(_profileTypes, value))
                {
                    return;
                }
                var before = ProfileTypes;
                Set(ref _profileTypes, value);
                OnPropertyChanged(nameof(ProfileTypes), before, ProfileTypes);
            }
        }

        public ProfileType ProfileTypeSecondary
        {
            get { return _profileTypeSecondary; }
            set
            {
                if (_profileTypeSecondary == value)
                {
                    return;
                }
                var before = ProfileTypeSecondary;
                Set(ref _profileTypeSecondary, value);
                OnPropertyChanged(nameof(ProfileTypeSecondary), before, ProfileTypeSecondary);
            }
        }

        /// <summary>
        /// Follows the same pattern as the profile setters but passes the property name to Set as a
        /// literal string.
        /// </summary>
        public ProgressViewModel Progress
        {
            get { return progress; }
            set
            {
                if (Equals(progress, value))
                {
                    return;
                }
                var before = Progress;
                Set("Progress", ref progress, value);
                OnPropertyChanged(nameof(Progress), before, Progress);
            }
        }

        public ICheckResults Results
        {
            get { return results; }
        }

        /// <summary>
        /// Only this class can change the visibility. The expression overload of Set names the
        /// property without a string literal.
        /// </summary>
        public Visibility ResultsVisibility
        {
            get { return resultsVisibility; }
            private set
            {
                if (resultsVisibility == value)
                {
                    return;
                }
                var before = ResultsVisibility;
                Set(() => ResultsVisibility, ref resultsVisibility, value);
                OnPropertyChanged(nameof(ResultsVisibility), before, ResultsVisibility);
            }
        }

        /// <summary>
        /// The ordinal comparison treats a case-only edit as a change, and it treats null and an
        /// empty string as different values.
        /// </summary>
        public string ProjectNote
        {
            get { return projectNote; }
            set
            {
                if (String.Equals(projectNote, value, StringComparison.Ordinal))
                {
                    return;
                }
                var before = ProjectNote;
                Set(nameof(ProjectNote), ref projectNote, value);
                OnPropertyChanged(nameof(ProjectNote), before, ProjectNote);
            }
        }

        /// <summary>
        /// Unlike the neighbouring setters, this one assigns the field directly without Set, so
        /// OnPropertyChanged is its only notification.
        /// </summary>
        public IEnumerable<ListItemData> RoofWindZones
        {
            get { return roofWindZones; }
            set
            {
                if (Equals(roofWindZones, value))
                {
                    return;
                }
                var before = RoofWindZones;
                roofWindZones = value;
                OnPropertyChanged(nameof(RoofWindZones), before, RoofWindZones);
            }
        }

        private void Scene_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Reads only the first added item and casts it to int. An empty AddedItems changes
            // nothing; an item that is not an int throws.
            if (e.AddedItems.Count == 0)
            {
                return;
            }
            var f = (int)e.AddedItems[0];
            // The mode is reset before the comparison, so every selected value except the one
            // checked next leaves the view in the whole-model mode.
            TrimmerViewModelEnum = TrimmerViewModelEnum.Whole;
            if (f == 100000000)
            {
                TrimmerViewModelEnum = TrimmerViewModelEnum.DetailConnection;
            }
        }



        /// <summary>
        /// Builds the scene lazily and caches it in scene2D. Null is returned, and nothing is
        /// cached, in detail-connection mode, when GetModel() returns null, or when the geometry
        /// has no members. The cache lives until the setter or a load-width handler clears it.
        /// </summary>
        public Pelvilor.Common.Scene.Scene2D Scene2D
        {
            get
            {

                if (scene2D == null)
                {
                    if (TrimmerViewModelEnum == TrimmerViewModelEnum.DetailConnection)
                    {
                        return null;
                    }
                    var x = GetModel();
                    if (x != null)
                    {
                       if( !x.Geometry.Members.Any())
                       {
                            return null;
                        }

                        List<PositionHandler> positionsX = new List<PositionHandler>();


                        // Each position handler gets its neighbours. With three X positions, index
                        // 0 gets (null, P0, P1), index 1 gets (P0, P1, P2) and index 2 gets (P1,
                        // P2, null), so the ends have a missing lower or upper neighbour. X
                        // handlers use Geometry.Width as the extent.
                        for (int i = 0; i < x.Geometry.PositionsX.Count; i++)
                        {

                            Positions valueDn = null;
                            if (i > 0)
                            {
                                valueDn = x.Geometry.PositionsX[i - 1];
                            }

                            var valueMi = x.Geometry.PositionsX[i];
                            Positions valueUp = null;

                            if (i < x.Geometry.PositionsX.Count - 1)
                            {
                                valueUp = x.Geometry.PositionsX[i + 1];
                            }



                            var positionHandler = CreateHandlerdata(x.Geometry.Width, i, x.Geometry.PositionsX, valueDn, valueMi, valueUp);
                            positionsX.Add(positionHandler);
                        }

                        List<PositionHandler> positionsY = new List<PositionHandler>();
                        for (int i = 0; i < x.Geometry.PositionsY.Count; i++)
                        {
                            Positions valueDn = null;
                            if (i > 0)
                            {
                                valueDn = x.Geometry.PositionsY[i - 1];
                            }

                            var valueMi = x.Geometry.PositionsY[i];
                            Positions valueUp = null;

                            if (i < x.Geometry.PositionsY.Count - 1)
                            {
                                valueUp = x.Geometry.PositionsY[i + 1];
                            }

                            // Y handlers are built the same way but use Geometry.Length as the
                            // extent instead of Width.
                            var positionHandler = CreateHandlerdata(x.Geometry.Length, i, x.Geometry.PositionsY, valueDn, valueMi, valueUp);
                            positionsY.Add(positionHandler);
                        }

                        // The two size helpers are created with selectors 0 and 1. Only their
                        // Handler delegates are passed into the scene.
                        var sizeHandlerW = CreateHandlerdataSize(0);
                        var sizeHandlerLenght = CreateHandlerdataSize(1);

                        var positionHandlerforce = CreateHandlerLoadWidth(x);

                        // The result is stored in the cache field, so later reads return this
                        // instance without rebuilding the handlers.
                        scene2D = UM_ComplexScene2D.CreateScene2D(
                            x, x.UM_Scene2DSettings, positionsX, positionsY,
                            sizeHandlerW.Handler,
                            sizeHandlerLenght.Handler,
                            positionHandlerforce,
                            false);
                    }
                }

                return scene2D;
            }
            set
            {
                if (Equals(scene2D, value))
                {
                    return;
                }

                var before = Scene2D;
                scene2D = value;
                // Notifies with a literal name. Assigning null through this setter makes the next
                // read rebuild the scene from the model.
                OnPropertyChanged("Scene2D", before, Scene2D);
            }
        }


        /// <summary>
        /// Builds one member entry per geometry member. Each entry holds one drag handler per left
        /// and right load-width item, in list order, so the scene can match handlers to items by
        /// member Id and index.
        /// </summary>
        private LoadWidthHandler CreateHandlerLoadWidth(UniversalData universalData)
        {
            LoadWidthHandler loadWidthHandler = new LoadWidthHandler();
            loadWidthHandler.Members = new List<LoadWidthsMemberHandler>();
            foreach (var item in universalData.Geometry.Members)
            {
                var membersig = new LoadWidthsMemberHandler();
                membersig.Id = item.Id;
                membersig.LeftWidth = new List<LoadWidthMemberHandler>();
                membersig.RightWidth = new List<LoadWidthMemberHandler>();
                for (int i = 0; i < item.LoadWidthLeft.Count; i++)
                {
                    // The item and its width are local to each iteration, so every closure
                    // captures its own item. The width is computed once here, when the scene is
                    // built, and is not recomputed on each drag.
                    var loadL = item.LoadWidthLeft[i];
                    var tempLoad = new LoadWidthMemberHandler();
                    var width = MemberDataHelper.GetLeftLoadWidth(universalData, item, loadL);
                    tempLoad.Handler = (newValue) =>
                    {
                        // A value inside [0, width] is stored as a fraction of the width. For
                        // example, width 4 and a drag to 1 give Distance 0.25, after which results
                        // are cleared and the scene redrawn.
                        if (newValue <= width && newValue >= 0)
                        {
                            loadL.Distance = newValue / width;
                            DeleteResultsRedrawScene();
                        }
                        else
                        {
                            // An out-of-range value leaves the model untouched. Clearing the cache
                            // and raising Scene2D makes the scene be rebuilt from the unchanged
                            // model.
                            scene2D = null;
                            RaisePropertiesChanged(new string[] { nameof(Scene2D) });
                        }
                    };
                    membersig.LeftWidth.Add(tempLoad);
                }
                for (int i = 0; i < item.LoadWidthRight.Count; i++)
                {
                    var loadL = item.LoadWidthRight[i];
                    var tempLoad = new LoadWidthMemberHandler();
                    // Same rule as the left side, but the width comes from the right-side helper.
                    var width = MemberDataHelper.GetRightLoadWidth(universalData, item, loadL);
                    tempLoad.Handler = (newValue) =>
                    {
                        if (newValue <= width && newValue >= 0)
                        {
                            loadL.Distance = newValue / width;
                            DeleteResultsRedrawScene();
                        }
                        else
                        {
                            scene2D = null;
                            RaisePropertiesChanged(new string[] { nameof(Scene2D) });
                        }
                    };
                    membersig.RightWidth.Add(tempLoad);
                }
                loadWidthHandler.Members.Add(membersig);
            }
            return loadWidthHandler;
        }


        /// <summary>
        /// LoadArea, Scene2DSettingsStruts and Scene2DSettingsPointForce all read through this
        /// object. Their old values are captured before the swap so each can be notified with its
        /// real before/after pair.
        /// </summary>
        public UM_Scene2DSettingsViewModel Scene2DSettings
        {
            get { return scene2DSettings; }
            private set
            {
                if (Equals(scene2DSettings, value))
                {
                    return;
                }

                var beforeSettings = Scene2DSettings;
                var beforeLoadArea = LoadArea;
                var beforeStruts = Scene2DSettingsStruts;
                var beforePointForce = Scene2DSettingsPointForce;
                scene2DSettings = value;
                OnPropertyChanged(nameof(LoadArea), beforeLoadArea, LoadArea);
                OnPropertyChanged(nameof(Scene2DSettingsStruts), beforeStruts, Scene2DSettingsStruts);
                OnPropertyChanged(nameof(Scene2DSettingsPointForce), beforePointForce, Scene2DSettingsPointForce);
                OnPropertyChanged(nameof(Scene2DSettings), beforeSettings, Scene2DSettings);
            }
        }

        /// <summary>
        /// Reads 0 while Geometry is null. The setter writes straight to Geometry, so Geometry must
        /// exist whenever the width actually changes. The comparison is exact double equality.
        /// </summary>
        public double Width
        {
            get
            {
                if (Geometry != null)
                {
                    return Geometry.Width;
                }

                return 0;
            }
            set
            {
                if (this.Width == value)
                {

                    return;
                }

                var before = this.Width;
                // Any real width change empties PointForces before the new width is stored, so
                // existing point forces are discarded even for a small change.
                this.PointForces.Clear();

                this.Geometry.Width = value;
                RaisePropertiesChanged(new string[] { "Width" });
                OnPropertyChanged(nameof(this.Width), before, this.Width);

            }
        }

        /// <summary>
        /// Get-only auto-properties can be assigned only in a constructor or initializer, so these
        /// commands cannot be replaced after construction.
        /// </summary>
        public ICommand SelectTemplateCommand
        {
            get;
        }

        public ICommand SaveTemplateCommand
        {
            get;
        }

        /// <summary>
        /// Fixed module key returned to the base class for this view model.
        /// </summary>
        protected override string UniversalModuleType
        {
            get
            {
                return "Trimmers";
            }
        }

        /// <summary>
        /// Four visibility-related properties depend on the data system, so each is snapshotted
        /// before assignment and notified afterwards, ahead of the system itself.
        /// </summary>
        public UniversalDataSystem UniversalDataSystem
        {
            get
            {
                return _UniversalDataSystem;
            }
            set
            {
                if (_UniversalDataSystem != value)
                {
                    var before = UniversalDataSystem;
                    var x1 = IsVisisbleImposedLoad2;
                    var pl = PointLoadColumn;
                    var snowlod = SnowDataVisible;
                    var ldef = DeflectionLimit2Visible;
                    _UniversalDataSystem = value;
                    OnPropertyChanged(nameof(IsVisisbleImposedLoad2), x1, IsVisisbleImposedLoad2);
                    OnPropertyChanged(nameof(PointLoadColumn), pl, PointLoadColumn);
                    OnPropertyChanged(nameof(SnowDataVisible), snowlod, SnowDataVisible);
                    OnPropertyChanged(nameof(DeflectionLimit2Visible), ldef, DeflectionLimit2Visible);
                    OnPropertyChanged(nameof(UniversalDataSystem), before, UniversalDataSystem);
                    RaisePropertiesChanged(new string[] { nameof(UniversalDataSystem) });
                }
            }
        }

        protected override string Subtitle
        {
            get
            {
                return Pelvilor.Resources.Properties.Resources.UM_Trimmer;
            }
        }

        /// <summary>
        /// Returns the planar difference of two points with Z set to 0. For example, (5,3) minus
        /// (2,1) gives (3,2,0).
        /// </summary>
        public static CI.Geometry3D.Vector3D Subtract(System.Windows.Point point1, System.Windows.Point point2)
        {
            return new CI.Geometry3D.Vector3D(point1.X - point2.X, point1.Y - point2.Y, 0);
        }

        /// <summary>
        /// With no settings object the value reads false. In that case, setting true stores nothing
        /// and raises OnPropertyChanged with false as both the old and new value.
        /// </summary>
        public bool LoadArea
        {
            get
            {
                if (Scene2DSettings == null)
                {
                    return false;
                }

                return Scene2DSettings.LoadArea;
            }
            set
            {
                if (LoadArea == value)
                {
                    return;
                }
                var before = LoadArea;
                if (Scene2DSettings != null)
                {
                    Scene2DSettings.LoadArea = value;
                    RaisePropertiesChanged(new string[] { nameof(LoadArea) });
                }
                OnPropertyChanged(nameof(LoadArea), before, LoadArea);

            }
        }

        /// <summary>
        /// Same forwarding pattern as LoadArea, applied to the struts flag on the settings object.
        /// </summary>
        public bool Scene2DSettingsStruts
        {
            get
            {
                if (Scene2DSettings == null)
                {
                    return false;
                }

                return Scene2DSettings.Struts;
            }
            set
            {
                if (Scene2DSettingsStruts == value)
                {
                    return;
                }

                var before = Scene2DSettingsStruts;
                if (Scene2DSettings != null)
                {
                    Scene2DSettings.Struts = value;
                    RaisePropertiesChanged(new string[] { nameof(Scene2DSettingsStruts) });
                }
                OnPropertyChanged(nameof(Scene2DSettingsStruts), before, Scene2DSettingsStruts);

            }
        }

        /// <summary>
        /// Same forwarding pattern, applied to the point-force flag on the settings object.
        /// </summary>
        public bool Scene2DSettingsPointForce
        {
            get
            {
                if (Scene2DSettings == null)
                {
                    return false;
                }

                return Scene2DSettings.PointForce;
            }
            set
            {
                if (Scene2DSettingsPointForce == value)
                {
                    return;
                }

                var before = Scene2DSettingsPointForce;
                if (Scene2DSettings != null)
                {
                    Scene2DSettings.PointForce = value;
                    RaisePropertiesChanged(new string[] { nameof(Scene2DSettingsPointForce) });
                }
                OnPropertyChanged(nameof(Scene2DSettingsPointForce), before, Scene2DSettingsPointForce);

            }
        }

        /// <summary>
        /// IsLoads2Snow is derived from this flag, so it is snapshotted and notified together with
        /// it. Every actual change ends by clearing results and redrawing the scene.
        /// </summary>
        public bool IsLoads2
        {
            get
            {
                return _IsLoads2;
            }
            set
            {
                if (_IsLoads2 != value)
                {
                    var before = this.IsLoads2;
                    var beforeSnow = this.IsLoads2Snow;
                    _IsLoads2 = value;
                    OnPropertyChanged(nameof(IsLoads2Snow), beforeSnow, IsLoads2Snow);
                    OnPropertyChanged(nameof(IsLoads2), before, this.IsLoads2);
                    // LoadArea is switched on automatically only when the flag turns on while
                    // switchLoadAreaDrawing is set. The switch is cleared on every change, so at
                    // most one change after it is set can trigger this, and later toggles leave
                    // LoadArea as it is.
                    if (_IsLoads2 && switchLoadAreaDrawing)
                    {
                        LoadArea = true;
                    }
                    switchLoadAreaDrawing = false;

                    // Turning the flag off resets every load area to Load2. Turning it on leaves
                    // the existing types untouched.
                    foreach (var item in this.LoadAreas)
                    {
                        if (!_IsLoads2)
                        {
                            item.LoadAreaType = LoadAreaType.Load2;
                        }

                    }
                    RaisePropertiesChanged(new string[] { nameof(IsLoads2Snow) });
                    RaisePropertiesChanged(new string[] { nameof(IsLoads2) });
                    DeleteResultsRedrawScene();
                }
            }
        }

        /// <summary>
        /// True only when both the flag and the snow load are on. The IsLoads2 setter notifies this
        /// property, but changes to Load.IsSnowLoadAc raise nothing here.
        /// </summary>
        public bool IsLoads2Snow
        {
            get
            {
                return IsLoads2 && Load.IsSnowLoadAc;
            }
        }

        /// <summary>
        /// Results acts only as a gate. The returned object is the calculation data's Results, and
        /// null comes back if either the gate or the calculation data is null.
        /// </summary>
        public override ICheckResults GetResults()
        {
            if (Results == null)
            {
                return null;
            }
            if (calculationUniversalModuleData == null)
            {
                return null;
            }

            return calculationUniversalModuleData.Results;
        }


        /// <summary>
        /// Initializes with no extra settings argument and MBD10 as the starting data system.
        /// </summary>
        public override void InitializeViewModel(CountryCode countryCode)
        {
            InitializeViewModelSystem(countryCode, null, UniversalDataSystem.MBD10);
        }


    }
}
