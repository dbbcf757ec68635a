/*
 * Code-dependent header settings: an abstract base with a deep-clone contract, and two concrete
 * kinds, one for the American code and one for the Canadian code. Each kind defines the equality
 * that ConnectionHeaderData.IsEqual relies on through object.Equals, plus a matching hash code.
 * Each also implements DeepClone through MemberwiseClone, which ConnectionHeaderData.Copy calls.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using CI;
using CI.StructModel.CodeEditions;
using SyneLin.WsLibCssService;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// KnownType lets DataContractSerializer accept either subclass where the base type is
    /// declared. JsonDerivedType does the same for System.Text.Json and writes the given name as
    /// the type discriminator.
    /// </summary>
    [KnownType(typeof(ConnectionHeaderDataAISC))]
    [KnownType(typeof(ConnectionHeaderDataCSA))]
    [JsonDerivedType(typeof(ConnectionHeaderDataAISC), "ConnectionHeaderDataAISC")]
    [JsonDerivedType(typeof(ConnectionHeaderDataCSA), "ConnectionHeaderDataCSA")]
    public abstract class ConnectionHeaderDataCodeBase : IDeepCloneable<ConnectionHeaderDataCodeBase>
    {
        public abstract ConnectionHeaderDataCodeBase DeepClone();
    }

    /// <summary>
    /// American code specific header data.
    /// </summary>
    public class ConnectionHeaderDataAISC : ConnectionHeaderDataCodeBase
    {
        static public ConnectionHeaderDataAISC Default
        {
            get
            {
                return new ConnectionHeaderDataAISC
                {
                    IsPrequalifiedCheck = true,
                    MomentFrameSystem = MomentFrameSystem.Special,
                    ConnectionType = PrequalifiedConnectionType.ReducedBeamSection
                };
            }
        }

        /// <summary>
        /// Pre-qualified connection check.
        /// </summary>
        public bool IsPrequalifiedCheck
        {
            get; 
            set;
        }

        /// <summary>
        /// Type of frame.
        /// </summary>
        public MomentFrameSystem MomentFrameSystem
        {
            get;
            set;
        }

        /// <summary>
        /// Pre-qualified connection type.
        /// </summary>
        public PrequalifiedConnectionType ConnectionType
        {
            get;
            set;
        }

        /// <summary>
        /// Design subcode for American
        /// </summary>
        [Obsolete("Use CodeEditionData instead.")]
        public AmericanSubcode DesignSubcode { get; set; }

        public override bool Equals(object obj)
        {
            // Equality covers the frame system, connection type and prequalified flag. The
            // obsolete DesignSubcode plays no part, so two instances that differ only there are
            // equal.
            if (obj is ConnectionHeaderDataAISC compareTo)
            {
                return compareTo.MomentFrameSystem == this.MomentFrameSystem
                    && compareTo.ConnectionType == this.ConnectionType
                    && compareTo.IsPrequalifiedCheck == this.IsPrequalifiedCheck;
            }

            // Any other object, including null or a CSA instance, falls back to reference equality
            // and is therefore unequal.
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            // Hashes the same three values that Equals compares, so equal instances share a hash
            // code.
            return HashCode.Combine(this.MomentFrameSystem, this.ConnectionType, this.IsPrequalifiedCheck);
        }

        public override ConnectionHeaderDataCodeBase DeepClone()
        {
            // MemberwiseClone copies every field into a new object of the same runtime type, so
            // the as-cast always succeeds.
            return MemberwiseClone() as ConnectionHeaderDataAISC;
        }
	}

    /// <summary>
    /// Canadian code specific header data.
    /// </summary>
    public class ConnectionHeaderDataCSA : ConnectionHeaderDataCodeBase
    {
        static public ConnectionHeaderDataCSA Default
        {
            get { return new ConnectionHeaderDataCSA(); }
        }

        #region block for backward compatibility purpose
        [Obsolete("Use CodeEditionData instead.")]
        public CanadianCodeEdition CodeEdition { get; set; }
        #endregion

        public override bool Equals(object obj)
        {
            // Every CSA instance equals every other, since the obsolete CodeEdition is not
            // compared.
            return obj is ConnectionHeaderDataCSA;
        }

        public override int GetHashCode()
        {
            // Returns a constant for the type, which agrees with Equals treating all CSA instances
            // as equal.
            return typeof(ConnectionHeaderDataCSA).GetHashCode();
        }

        public override ConnectionHeaderDataCodeBase DeepClone()
        {
            return MemberwiseClone() as ConnectionHeaderDataCSA;
        }
	}
}
