/*
 * Keeps an editable copy of the purlin analysis options held by a VariableSpanDataViewModel and
 * exposes them as change-notifying properties. The constructor fills them through LoadFromModel,
 * and edits stay on this object until ApplyToModels writes them back to the same view model.
 * ApplyToModels also pushes the yield strength into the material of the country's Z-profile set.
 * The two list properties pair enum values with display text for the overlap and
 * deflection-stiffness choices.
 */
using System.Collections.Generic;

namespace Instances
{
		internal sealed
		class
		PurlinAnalysisSettings : MyToolkit.Model.
		ObservableObject
		{
				private double
				bayForcesExtremeCoeff
				;

				private Pelvilor.Purlins.ViewModels.VariableSpanDataViewModel
				spanDataViewModel=null
				;private
				bool neglectSelfWeight	;private
				Pelvilor.DataModel.Purlins.OverlapsType overlapsType=
				0;private	bool isDeveloperMode ;private	bool
				isSecondOrder ;private bool
				simpleAnalysisModel;private Pelvilor.DataModel.Purlins.
				StiffnessesType stiffForDefl;private	Pelvilor.DataModel
				.Purlins.StrutsInputType strutsInput=0;private
				double yieldStrength
				;private
				bool conditionForSP;private
				double[] testValues=new double[15];
				/// <summary>
				/// dataContext must be a VariableSpanDataViewModel: the as cast yields null for
				/// anything else, and LoadFromModel then fails on its first read.
				/// </summary>
				public
				PurlinAnalysisSettings
				(
				object
				dataContext
				)
				{spanDataViewModel=
				dataContext as
				Pelvilor.Purlins.ViewModels.VariableSpanDataViewModel;
				LoadFromModel
				();
				// Developer mode affects only OverlapTypeItems, and the load does not depend on
				// it, so setting it after LoadFromModel is enough.
				isDeveloperMode=Pelvilor.Common.CommandLineArgs.Contains
				(
				"FORDEV"
				);}
				public
				double
				BayForcesExtremeCoeff
				{
								// Each setter except the one for TestValues follows this pattern:
								// it returns early when the value is unchanged, so no notification
								// fires. Otherwise it stores the value through Set and then raises
								// PropertyChanged by name.
								set
								{if(
								bayForcesExtremeCoeff==value)return

								;
								bool e=
								Set(
								@"	BayForcesExtremeCoeff"
								,ref bayForcesExtremeCoeff,value);RaisePropertyChanged
								(
								nameof
								(
								BayForcesExtremeCoeff
								));
								}get
								{
								return
								bayForcesExtremeCoeff;
								}
				}

				public
				bool
				IsSecondOrder
				{
								set{if(isSecondOrder==value)
								return;Set
								(
								()=>IsSecondOrder
								,
								ref
								isSecondOrder,
								value
								);
								RaisePropertyChanged(nameof(IsSecondOrder))
								;}

								get
								{
												return
												isSecondOrder;
								}
				}

				public
				bool
				NeglectSelfWeight
				{
								set
								{
												if(neglectSelfWeight==value)
												return
												;
												Set(()=>NeglectSelfWeight,ref neglectSelfWeight,value);RaisePropertyChanged(nameof(NeglectSelfWeight));}get{return neglectSelfWeight;}
				}
				public bool Condition_ForSP{set{if(conditionForSP==value)return;Set(()=>Condition_ForSP,ref conditionForSP,value);RaisePropertyChanged(nameof(Condition_ForSP));}get{return conditionForSP;}}
				public Pelvilor.DataModel.Purlins.OverlapsType OverlapsType{set{if(overlapsType==value)return;Set(()=>OverlapsType,ref overlapsType,value);RaisePropertyChanged(nameof(OverlapsType));}get{return overlapsType;}}

				/// <summary>
				/// Builds a fresh list on every read. It always holds the Standard and
				/// ModifStandard choices, and adds a UserInput entry labelled Custom only in
				/// developer mode, hence the capacity of 3.
				/// </summary>
				public IEnumerable<Pelvilor.Common.ListItemData> OverlapTypeItems
				{
								get
								{
												List<Pelvilor.Common.ListItemData> listOfItemData = new List<Pelvilor.Common.ListItemData>(3)
												{
																new Pelvilor.Common.ListItemData { Value = Pelvilor.DataModel.Purlins.OverlapsType.Standard, DisplayValue=Pelvilor.Resources.Properties.Resources.VS_LapsStandard },
																new Pelvilor.Common.ListItemData { Value = Pelvilor.DataModel.Purlins.OverlapsType.ModifStandard, DisplayValue=Pelvilor.Resources.Properties.Resources.VS_LapsModifStandard},
												};
												if(isDeveloperMode)
																listOfItemData.Add(new Pelvilor.Common.ListItemData { Value = Pelvilor.DataModel.Purlins.OverlapsType.UserInput, DisplayValue = "Custom" });
												return listOfItemData;
								}
				}

				public
				bool
				SimpleAnalysisModel
				{
								set{if
								(
								simpleAnalysisModel==value)
												return;
								Set(()=>SimpleAnalysisModel,ref simpleAnalysisModel,value);RaisePropertyChanged(nameof(SimpleAnalysisModel));}
								get{return simpleAnalysisModel;}
				}
				public
				Pelvilor.DataModel.Purlins.StiffnessesType
				StiffForDefl
				{
								set
								{if
								(
								stiffForDefl==value
								)
												return;
								Set(()=>StiffForDefl,ref stiffForDefl,value);
								RaisePropertyChanged(nameof(StiffForDefl));
								}
								get
								{return
								stiffForDefl;}
				}

				public
				IEnumerable<Pelvilor.Common.ListItemData>
				StiffnessesForDefl
				{
								// Returns a new two-element array on each read, pairing Full and
								// Effective with their resource text and tooltips.
								get	{return new [] {
																new Pelvilor.Common.ListItemData
												{ Value = Pelvilor.DataModel.Purlins.StiffnessesType.Full, DisplayValue=Pelvilor.Resources.Properties.Resources.VS_StiffFull ,ToolTip=Pelvilor.Resources.Properties.Resources.VS_StiffFullTT}
																	,new Pelvilor.Common.ListItemData { Value = Pelvilor.DataModel.Purlins.StiffnessesType.Effective
																,DisplayValue=Pelvilor.Resources.Properties.Resources.VS_StiffEffective ,ToolTip=Pelvilor.Resources.Properties.Resources.VS_StiffEffectiveTT}
								};
								}
				}
				public Pelvilor.DataModel.Purlins.StrutsInputType StrutsInput
				{
								set{if
								(strutsInput==value)
												return;Set(()=>StrutsInput,ref strutsInput,value);RaisePropertyChanged(nameof(StrutsInput));}
								get{return strutsInput;}
				}
				/// <summary>
				/// Equals on arrays compares references, not contents. Assigning a different array
				/// with the same numbers still raises a notification, and writing into the existing
				/// array raises none. The 15-slot default is all zeros, and neither LoadFromModel
				/// nor ApplyToModels copies these values.
				/// </summary>
				public double[] TestValues
				{
								set
								{
												if(Equals(testValues, value))
																return;
												testValues = value;
												RaisePropertyChanged(nameof(TestValues));
								}
								get{ return testValues;}
				}

				public
				double
				YieldStrength
				{
								set
								{
												if
												(yieldStrength
												==
												value
												)
																return
																;
												Set(()=>YieldStrength,
												ref yieldStrength,value);RaisePropertyChanged(nameof(YieldStrength));
								}get{return yieldStrength;}}
				/// <summary>
				/// Copies all nine edited settings back to the view model, then updates the
				/// material of the Z-profile set for the model's country code. The yield strength
				/// comes from this object, and the ultimate strength is kept at the set's current
				/// Fu.
				/// </summary>
				internal void
				ApplyToModels()
				{
								var rp =spanDataViewModel
								;rp.BayForcesExtremeCoeff=this.
								BayForcesExtremeCoeff;rp.IsSecondOrder=
								this.IsSecondOrder;rp.NeglectSelfWeight=
								this.NeglectSelfWeight;rp.
								Condition_ForSP=this
								.Condition_ForSP;rp.
								OverlapsType=this.OverlapsType
								;rp.SimpleAnalysisModel=this
								.SimpleAnalysisModel;rp.
								StiffForDefl=this
								.StiffForDefl;rp.
								StrutsInput=this.StrutsInput
								;rp
								.YieldStrength=this.
								YieldStrength;
								Pelvilor.DataModel.Profiles.ProfilesZ
								p=Pelvilor.DataModel
								.Profiles.ProfilesZ.GetInstance(rp.
								CountryCode);

								// LoadFromModel takes yield strength from this profile set's Fy
								// rather than from the view model's YieldStrength, so this call is
								// the part of the write-back that the load side reads.
								p.SetMaterial
								(YieldStrength
								,p.Fu);
				}

				/// <summary>
				/// Assigns through the public setters, so every property that differs from its
				/// field's default raises a change notification during construction.
				/// </summary>
				private
				void
				LoadFromModel
				()
				{
								// Eight values come straight from the view model. The yield
								// strength instead comes from the Z-profile set for the view
								// model's country code, so the view model's own YieldStrength,
								// which ApplyToModels writes, is never read here.
								var viewModel =spanDataViewModel
								;
								BayForcesExtremeCoeff=	viewModel	.
								BayForcesExtremeCoeff
								;IsSecondOrder=	viewModel.IsSecondOrder
								;NeglectSelfWeight=	viewModel.NeglectSelfWeight
								;
								Condition_ForSP=viewModel.Condition_ForSP
								;OverlapsType=	viewModel	.
								OverlapsType
								;SimpleAnalysisModel=viewModel.
								SimpleAnalysisModel
								;StiffForDefl=
								viewModel	.StiffForDefl
								;StrutsInput=	viewModel.StrutsInput;	YieldStrength=
                                Pelvilor.DataModel.Profiles.ProfilesZ.GetInstance(
                                viewModel.CountryCode).Fy
								;
				}
		}
}
