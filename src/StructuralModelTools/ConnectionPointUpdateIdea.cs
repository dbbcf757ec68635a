/*
 * Rebuilds the connection points of a target structural container from an open-model description,
 * using a source container as reference. Update reads the point, connection-point and 1D-member
 * containers from the two input parameters, throwing if a point or connection-point container is
 * missing. It then clears the ids from the target connection-point container and unlocks it. For
 * each open-model connection point whose id matches a source point with the same number of
 * connected members, it creates a target point with that id and places it at the referenced 3D
 * point. It then adds a connected member for each referenced member found in the target members,
 * flagging the bearing one. Referenced members that cannot be found are logged as warnings and
 * skipped.
 */
using CI.Common.CheckMember;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Services.Common;
using CI.StructModel;
using CI.StructModel.Structure;
using CI.StructModel.Structure.SteelStructure;
using SyneLin.OpenModel.Connection;
using PrideZa.Diagnostics;
using System.Collections.Generic;
using System.Linq;

namespace StructuralModelTools
{

	public class ConnectionPointUpdateIdea
	{
		/// <summary>
		/// Receives the warnings raised when a referenced member is absent from the target model.
		/// </summary>
		private readonly IIdeaLogger ideaLogger = IdeaLoggerFactory.Create(nameof(ConnectionPointUpdateIdea),
		   PrideZa.Diagnostics.LoggerCreationOptions.None);

		public ConnectionPointUpdateIdea()
		{
		}

		public void Update(IServiceInputParam iFrom, IServiceInputParam iTo, SyneLin.OpenModel.OpenModel oM_W)
		{
			//protection
			if (!ServiceInputParam.Create(iFrom).TryGetContainer<IPoint3D>(out IContainer<IPoint3D> fromP))
			{
				throw new System.Exception("IServiceInputParam IPoint3D is null");
			}
			if (!ServiceInputParam.Create(iTo).TryGetContainer<IPoint3D>(out IContainer<IPoint3D> strP))
			{
				throw new System.Exception("IServiceInputParam IPoint3D is null");
			}
			ServiceInputParam.Create(iTo).GetContainer<IPointOnLine>();

			if (!ServiceInputParam.Create(iFrom).TryGetContainer<IConnectionPoint>(out IContainer<IConnectionPoint> fromCP))
			{
				throw new System.Exception("IServiceInputParam IConnectionPoint is null");
			}

			if (!ServiceInputParam.Create(iTo).TryGetContainer<IConnectionPoint>(out IContainer<IConnectionPoint> strCP))
			{
				throw new System.Exception("IServiceInputParam IConnectionPoint is null");
			}
			IContainer<IMember1D> strM1Ds = ServiceInputParam.Create(iTo).GetContainer<IMember1D>();

			// The container is emptied and unlocked before any new connection points are created
			// in it.
			strCP.RemoveContainedIds();
			strCP.Locked = false;

			foreach (SyneLin.OpenModel.Connection.ConnectionPoint conIOM in oM_W.GetConnectionPoints())
			{
				//Find same connection point by id
				List<IConnectedMember> newStructConnectedMembersList = new List<IConnectedMember>();
				IConnectionPoint strConPoint = fromCP.Items.Values.Where(c => { return c.Id == conIOM.Id; }).FirstOrDefault();

				// Points are rebuilt only when a source point exists and its member count matches;
				// a source with 3 members and an open-model point with 2 is skipped.
				if (strConPoint != null && strConPoint.ConnectedMembers().Count() == conIOM.ConnectedMember.Count())
				{
					IConnectionPoint strConPointNew = CI.StructModel.Extension.CreateConnectionPoint(strCP, conIOM.Id);

					// If no point has that id, the default pair comes back and SetPoint3D receives
					// a null value.
					var point = strP.Items.FirstOrDefault(c => c.Key == conIOM.PointRef.Id);
					strConPointNew.SetPoint3D(point.Value);

					foreach (var connectedMemberIOM in conIOM.ConnectedMember)
					{
						var connectedMemberIOM_notOpenSTAAD = connectedMemberIOM;
						strConPoint.ConnectedMembers().Where(m => { return m.GetDesignMember().Id == connectedMemberIOM_notOpenSTAAD.MemberRef.Id; }).FirstOrDefault();

						// TryGetValue leaves member1D null when the id is absent, which the next
						// check handles.
						strM1Ds.Items.TryGetValue(connectedMemberIOM.MemberRef.Id, out IMember1D member1D);
						if (member1D == null)
						{
							ideaLogger.LogWarning("Connected member was not found in the structural model", null);
						}
						else
						{
							// Only the member whose id equals the open-model bearing member is
							// flagged as bearing; with no bearing member, none is.
							bool isStart = false;
							if (conIOM.BearingMember != null)
							{
								if (conIOM.BearingMember.Id == connectedMemberIOM.MemberRef.Id)
								{
									isStart = true;
								}
							}

							// The connected member is built with the new point as its owner, then
							// appended to that point's member list.
							IList<IConnectedMember> connectedMembers = strConPointNew.ConnectedMembers();
							CI.StructModel.Structure.SteelStructure.ConnectedMember newConnectedMember = new CI.StructModel.Structure.SteelStructure.ConnectedMember(strConPointNew);
							newConnectedMember.Member = member1D;
							newConnectedMember.SetLocationFlag(connectedMemberIOM.LocationFlag);
							newConnectedMember.IsBearing = isStart;
							connectedMembers.Add(newConnectedMember);
						}
					}
					// Runs once per rebuilt point, after all of its connected members have been
					// added.
					strConPointNew.Update();
				}
			}
		}
	}
}
