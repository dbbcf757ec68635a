/*
 * Runs a K2 finite-element analysis of a structural model and records its results. CalculateOne
 * builds a K2 analysis model in the working directory and can override section properties from a
 * map of elements to cross-sections. It writes the exchange file and calls Analyze, which runs the
 * solver process, post-processes its result files and, on the registering run, stores the
 * descriptor in the model and the result manager. With a deflection map it solves twice. The four
 * S6S, NCS, NOT and MGE files are saved after the first run and restored after the second, while
 * the other copied files keep second-run content.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime;
using System.Threading.Tasks;
using AnalysisModel;
using AnalysisModelCreator;
using CI.Common;
using CI.DataModel;
using CI.Geometry2D;
using CI.K2Solver;
using GALVENO.Results;
using GALVENO.Services.Common;
using CI.StructModel;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Structure;
using PurlinChecks;

namespace Pelvilor.CalcController.Purlins
{
    /// <summary>
    /// Concrete service for manual K2 calculation.
    /// </summary>
    public class FemService : IFemService
    {
        /// <summary>
        /// Passed to every WriteExchangeFile call, so each exchange file here is written with the
        /// same false flag.
        /// </summary>
        private const bool TheoriII = false;

        public FemService()
        {
        }
			
        /// <summary>
        /// Calculate effective stiffnesses Analysis
        /// </summary>
        public void Calculate(IServiceInputParam param, IDictionary<IElement1D, ICrossSection> effectiveStiffnesses = null, int barDiv = 40)
        {
            if (param == null)
            {
                throw new ArgumentNullException(Resources.SR.strIServiceInputParamNull);
            }
            
            // The map goes in as the deflection map, not as the effective map. A non-null map
            // therefore triggers the two-run path: first with generated sections, then with the
            // map's sections. A null map gives a single run that registers itself.
            CalculateOne(param, null, effectiveStiffnesses, barDiv);
        }

        /// <summary>
        /// Calculate two-stage analysis.
        /// </summary>
        /// <param name="forcesStiffnesses">
        /// Stiffnesses finded by Buckling (Stiffness for ULS and SLS, H1, O1)</param>
        /// <param name="deflectStiffnesses">
        /// Stiffnesses finded by Deform (Stiffnesses for SLS with H²)
        /// </param>
        public void Calculate(IServiceInputParam param,
            IDictionary<IElement1D, ICrossSection> forcesStiffnesses,
            IDictionary<IElement1D, ICrossSection> deflectStiffnesses, int barDiv = 40)
        {
            if (param == null)
            {
                throw new ArgumentNullException(Resources.SR.strIServiceInputParamNull);
            }
            
            // Forces stiffnesses shape the first run; deflection stiffnesses, when given, drive a
            // second run whose S6S, NCS, NOT and MGE files are then replaced by the first run's
            // copies.
            CalculateOne(param, forcesStiffnesses, deflectStiffnesses, barDiv);
        }

        /// <summary>
        /// Returns the manager on param, creating and storing one if absent, so later calls reuse
        /// the same instance.
        /// </summary>
        private static IProjectResultManager CreateProjectResultManager(IServiceInputParam param)
        {
            if (param.ProjectResultManager != null)
            {
                var solverResultManager = param.ProjectResultManager.GetFirstSolverResultManager();
                // An existing manager may lack readers for these three result types; each missing
                // one is pointed at the Deform results location.
                if (solverResultManager.GetReader(TypeResults.EffectiveFactors) == null)
                {
                    var loc = solverResultManager.GetResultsLocation(TypeResults.Deform);
                    solverResultManager.RegistreResultsLocation(TypeResults.EffectiveFactors, loc);
                }
                if (solverResultManager.GetReader(TypeResults.EffOfNumPlatesAndWebs) == null)
                {
                    var loc = solverResultManager.GetResultsLocation(TypeResults.Deform);
                    solverResultManager.RegistreResultsLocation(TypeResults.EffOfNumPlatesAndWebs, loc);
                }
                if (solverResultManager.GetReader(TypeResults.LocalDeformations) == null)
                {
                    var loc = solverResultManager.GetResultsLocation(TypeResults.Deform);
                    solverResultManager.RegistreResultsLocation(TypeResults.LocalDeformations, loc);
                }
                return param.ProjectResultManager;
            } 
            else
            {
                // The factory lambdas capture param, so the descriptor argument is ignored and
                // every solver manager uses the structural model's current descriptor data.
                var pm = new ProjectResultManager(DefaultFileNames.GetAnalysisModelDir(param.StructModelWorkingDirectory),
                    x => AnalysisModelK2.GetInstance(x.ToString()),
                    descriptor =>
                    {
                        var solverResultManager = new SolverResultManager();
                        IResultsLocation resultsLocation = new K2Results();
                        // One K2Results location is shared by all six result types registered
                        // below; its descriptor data is taken from the model and its solver type
                        // is forced to K2.
                        resultsLocation.AnalysisModelDescriptorData = param.StructuralModel.AnalysisModelManagerData.AnalysisModelDescriptorData;
                        resultsLocation.AnalysisModelDescriptorData.AnalysisSolverType = SolverType.K2Solver;
                        solverResultManager.RegistreResultsLocation(TypeResults.Forces, resultsLocation);
                        solverResultManager.RegistreResultsLocation(TypeResults.CrossSecForces, resultsLocation);
                        solverResultManager.RegistreResultsLocation(TypeResults.Deform, resultsLocation);
                        solverResultManager.RegistreResultsLocation(TypeResults.EffOfNumPlatesAndWebs, resultsLocation);
                        solverResultManager.RegistreResultsLocation(TypeResults.LocalDeformations, resultsLocation);
                        solverResultManager.RegistreResultsLocation(TypeResults.EffectiveFactors, resultsLocation);
                        return solverResultManager;
                    },
                    param.StructuralModel);
                // Cached on param, so the next call takes the first branch and only tops up
                // missing readers.
                param.ProjectResultManager = pm;
                return pm;
            }
        }
        
        /// <summary>
        /// A null effective map keeps the generated physical types for the first run. A null
        /// deflection map means one solve that registers the analysis; otherwise the first solve
        /// only writes files and the second registers.
        /// </summary>
        private static void CalculateOne(
            IServiceInputParam param, 
            IDictionary<IElement1D, ICrossSection> effectiveSection, 
            IDictionary<IElement1D, ICrossSection> deflectionSection, int barDiv = 40)
        {          
            var analysisModelDescriptorData = param.StructuralModel.StructureItemFactory.CreateAnalysisModelDescriptor();
            analysisModelDescriptorData.AnalysisSolverType = SolverType.K2Solver;
            analysisModelDescriptorData.RelativePath = DefaultFileNames.K2SolverRelativeResultLocation;

            // The solver folder path is built from the working directory, the analysis-model
            // directory and the K2 relative path set just above.
            string filepath = Path.Combine(param.StructModelWorkingDirectory, DefaultFileNames.AnalysisModelDirectory,
                analysisModelDescriptorData.RelativePath);

            // Old solver output is wiped only when param carries no result manager yet; with a
            // manager, the folder is reused as is.
            if (param.ProjectResultManager == null)
            {
                if (Directory.Exists(filepath))
                {
                    Directory.Delete(filepath, true);
                }
            }

            var analysisModel = AnalysisModelK2.GetInstance(filepath);
            // These values are written into the structural model's own setup data, so they remain
            // set after the call returns.
            param.StructuralModel.AnalysisModelSetupData.NumFemElem1D = 1;
            param.StructuralModel.AnalysisModelSetupData.ElementSize = 100;
            
            var setupFilePath = filepath;
            var structUpdater = new StructuralAnalysisDispatch();

            // Builds the FEM model from the structure; UpdatePhysicalTypesForCalc relies on the
            // element map filled here.
            structUpdater.GenerateAnalysisModel(analysisModel, param.StructuralModel,
                param.StructuralModel.AnalysisModelSetupData);

            if (effectiveSection != null)  //lateralni vyboceni => nastaveni PhysicalType1D na z mapy EffectiveSection, pokud je zadana
            {
                UpdatePhysicalTypesForCalc(analysisModel, effectiveSection);
            }

            // The bar division comes from the caller, 40 by default.
            analysisModel.MeshSetupData.BarDiv = barDiv;
            analysisModel.MeshSetupData.Divtoloned = 0.25;
            analysisModel.WriteExchangeFile(TheoriII);

            // Registration is suppressed when a second run follows, so the descriptor is added
            // only once.
            Analyze(param, analysisModelDescriptorData, analysisModel, setupFilePath, deflectionSection == null);

            if (deflectionSection != null)
            {
                string nameSInput = analysisModel.NameSolverInputFileNoExt;

                string s6sPath = Path.Combine(setupFilePath, Path.ChangeExtension(nameSInput, ".S6S"));
                string ncsPath = Path.Combine(setupFilePath, Path.ChangeExtension(nameSInput, ".NCS"));
                
                string notPath = Path.Combine(setupFilePath, Path.ChangeExtension(nameSInput, ".NOT"));
                
                string mgePath = Path.Combine(setupFilePath, Path.ChangeExtension(nameSInput, ".MGE"));
                
                string s6sTempPath = Path.Combine(setupFilePath, Path.ChangeExtension(nameSInput, ".S6STemp"));
                string ncsTempPath = Path.Combine(setupFilePath, Path.ChangeExtension(nameSInput, ".NCSTemp"));
                string notTempPath = Path.Combine(setupFilePath, Path.ChangeExtension(nameSInput, ".NOTTemp"));
                string mgeTempPath = Path.Combine(setupFilePath, Path.ChangeExtension(nameSInput, ".MGETemp"));

                // Saves the first run's outputs before the second solve overwrites them; Analyze
                // has already post-processed the NOT and MGE files.
                File.Copy(s6sPath, s6sTempPath, true);
                File.Copy(mgePath,mgeTempPath,true);
                File.Copy(notPath,notTempPath,true);
                File.Copy(ncsPath, ncsTempPath, true);
                
                // Physical types are overwritten in place, so the second exchange file carries the
                // deflection sections.
                UpdatePhysicalTypesForCalc(analysisModel, deflectionSection);
                analysisModel.WriteExchangeFile(TheoriII);

                Analyze(param, analysisModelDescriptorData, analysisModel, setupFilePath);
            
                // Restores the first run's four files. Files not in this set, such as those named
                // by the text resources in Analyze, keep the second run's content.
                File.Copy(s6sTempPath,s6sPath, true);
                File.Copy(mgeTempPath,mgePath,true);
                File.Copy(notTempPath,notPath,true);
                File.Copy(ncsTempPath, ncsPath, true);
                
                // The temporary copies are removed only when every step above succeeded; an
                // exception leaves them in the folder.
                File.Delete(s6sTempPath);
                File.Delete(mgeTempPath);
                File.Delete(notTempPath);
                File.Delete(ncsTempPath);
            }
        }

        /// <summary>
        /// Zmeni PhysicalType v analysis modelu - puvodni parametry typu maji jen informativni charakter - FEM to vubec nezajimaji
        /// </summary>
        private static void UpdatePhysicalTypesForCalc(IAnalysisModel analysisModel, IDictionary<IElement1D, ICrossSection> map)
        {
            //K2 FEM pocita podle AreaCrosssection, Izz, Iyy, Ixx
            //pokud chci napr. ohybove tuhosti 0, tak NELZE pocitat pres param - nastavit je, ale ne na 0, protoze
            //pak je vyreseno Kopt = 0
            var mapStructElem = analysisModel.MapStructuralElem1D;
            // Assumes the model is an AnalysisModelK2, since only that type exposes the
            // physical-type list.
            var cs = (analysisModel as AnalysisModelK2).PhysicalTypes1D;
            IList<IFemElement1D> listFem;
            // Tracks physical types already overwritten, so each is set once; the first map entry
            // reaching a shared type wins.
            var idPhysicalTimesOK = new List<int>();
            var externalIdCS = -1;
            foreach (var kvp in map)
            {
                ICssCharacteristics param = kvp.Value.CssCharact;
                // Structural elements with no FEM elements in the model are skipped silently.
                if (!mapStructElem.TryGetValue(kvp.Key.Id,out listFem))
                    continue;
                foreach (var femElem in listFem)
                {
                    // A quick skip for consecutive FEM elements of one member that share the type
                    // just updated.
                    if (femElem.IdPhysicalType1D == externalIdCS)
                        continue;   //neni k cemu, je vytvoren novy Analysis model, ktery se ridi timto CS
                    if (idPhysicalTimesOK.Contains(femElem.IdPhysicalType1D))
                        continue;   //tento byl jiz zpracovan
                    // A FEM element pointing at an unknown physical type stops the whole update
                    // with an exception.
                    var physicalType1D = cs.FirstOrDefault(candidate => candidate.ID == femElem.IdPhysicalType1D);
                    if (physicalType1D == null) //pokud je nalezen, nebude se provadet v zadne iteraci foreach dalsi zmena
                        throw new InvalidOperationException(Resources.SR.strPhysicalTypeOfAnalysisModelNotFound);
                    // The section's It feeds the solver's Ixx, its Ix feeds Iyy and its Iy feeds
                    // Izz.
                    physicalType1D.AreaCrosssection = param.A;
                    physicalType1D.Ixx = param.It;
                    physicalType1D.Iyy = param.Ix;
                    physicalType1D.Izz = param.Iy;
                    externalIdCS = femElem.IdPhysicalType1D;    
                    idPhysicalTimesOK.Add(externalIdCS);
                }
            }
        }
        
        /// <summary>
        /// folderPath must hold the exchange file just written; updateAnalysisModel false stops
        /// after the result files are post-processed.
        /// </summary>
        private static void Analyze(IServiceInputParam param, IAnalysisModelDescriptor data, IAnalysisModel analysisModel,
            string folderPath, bool updateAnalysisModel = true)
        {
            using (var process = SolverRunner.SolverProcess(folderPath, analysisModel, null))
            {
                process.EnableRaisingEvents = true;
                // The solver runs on a worker task; the wait is capped at two minutes.
                var processExited = Task.Factory.StartNew(() =>
                    {
                        process.Start();
                        process.WaitForExit();
                    })
                    .Wait(new TimeSpan(0, 2, 0)); //tato pozdrzeni se je nevhodne, ale je tu jen na backup
                // A solver still running after the cap is killed and reported as a failure.
                if (!process.HasExited)
                {
                    process.Kill();
                    throw new InvalidOperationException(Resources.SR.strAnalysisModelSolverError);
                }

                // Result files are touched only when the solver reports success; otherwise the
                // status message is thrown below.
                if (analysisModel.SolverStatus(out ISolverStatus status) && status.Result)
                {
                    string nameSInput = analysisModel.NameSolverInputFileNoExt;

                    // The files named by these text resources are copied to other extensions
                    // before they are transformed further down.
                    File.Copy(Path.Combine(folderPath, Path.ChangeExtension(nameSInput, TextResources.GetText(4881))),
                        Path.Combine(folderPath, Path.ChangeExtension(nameSInput, TextResources.GetText(4888))), true);

                    File.Copy(Path.Combine(folderPath, Path.ChangeExtension(nameSInput, TextResources.GetText(4895))),
                        Path.Combine(folderPath, Path.ChangeExtension(nameSInput, TextResources.GetText(4902))), true);

                    // Raw S6S and NCS results are copied to NOT and MGE, which are then
                    // transformed in place by UpdateToPrincipalForces.
                    File.Copy(Path.Combine(folderPath, Path.ChangeExtension(nameSInput, ".S6S")),
                        Path.Combine(folderPath, Path.ChangeExtension(nameSInput, ".NOT")), true);

                    File.Copy(Path.Combine(folderPath, Path.ChangeExtension(nameSInput, ".NCS")),
                        Path.Combine(folderPath, Path.ChangeExtension(nameSInput, ".MGE")), true);

                    // Internal forces from strain loads are updated before the post-processing
                    // that reads the copied files.
                    AnalysisModelCreator.StructuralAnalysisDispatch.UpdateInternalForcesOfStrainLoads(
                        (AnalysisModelK2) analysisModel);
                    // Reads the first copied resource file and writes local deformations into the
                    // second copy.
                    string src = Path.Combine(folderPath, Path.ChangeExtension(nameSInput, TextResources.GetText(4888)));
                    string dest = Path.Combine(folderPath, Path.ChangeExtension(nameSInput, TextResources.GetText(4902)));
                    ResultOperation.UpdateToLocalDeformation(src, dest, param.StructuralModel, analysisModel);

                    src = Path.Combine(folderPath, Path.ChangeExtension(nameSInput, ".NOT"));
                    dest = Path.Combine(folderPath, Path.ChangeExtension(nameSInput, ".MGE"));
                    ResultOperation.UpdateToPrincipalForces(src, dest, param.StructuralModel, analysisModel);

                    // On a first run of two, the model and result manager stay untouched.
                    if (!updateAnalysisModel)
                        return;

                    // The descriptor is flagged done and committed before being registered with
                    // the result manager, all inside one read-write transaction.
                    try
                    {
                        param.StructuralModel.ContainerStorage.BeginTransaction(TransactionType.ReadWrite);
                        data.AnalysisDone = true;
                        param.StructuralModel.AnalysisModelManagerData.AddDescriptor(data);
                        param.StructuralModel.Commit();
                        CreateProjectResultManager(param).AddAnalysisModel(data, analysisModel);
                        param.AnalysisModel = analysisModel;
                    }
                    finally
                    {
                        // The transaction is ended even if commit or registration throws.
                        param.StructuralModel.ContainerStorage.EndTransaction();
                    }
                }
                else
                {
                    // The solver's message id and text go into the exception message.
                    throw new InvalidOperationException(string.Format(Resources.SR.strAnalysisDidNotSolved,
                        status.MessageId,
                        status.Message));
                }

            }
        }
    }
}
