namespace PrideZa.ConnectionBasicTypes.Data
{
    /// <summary>
    /// The kind of a connection's check output: which result table a report builder writes and which
    /// code formulas (CodeObjFactory.GetFormulasGenerator) explain it. The files name each kind under
    /// the several names of their versions; each name stands for one kind.
    /// </summary>
    public enum ConnOutputType
    {
        Bolt,
        SlipResistantBolt,
        PossibleAnchorSteel,
        PossibleAnchorConcrete,
        AnchorInCompression,
        Weld,
        CrtShear,
        BasePlateInShear,
        Timber,
        SpecialOutput,

        BOLT = Bolt,
        bolt = Bolt,
        BoltTable = Bolt,
        BoltResults = Bolt,
        PreloadedBolt = SlipResistantBolt,
        PRELOADED_BOLT = SlipResistantBolt,
        preloaded_bolt = SlipResistantBolt,
        PreBoltTable = SlipResistantBolt,
        PreloadedBoltResults = SlipResistantBolt,
        Anchor = PossibleAnchorSteel,
        ANCHOR = PossibleAnchorSteel,
        anchors = PossibleAnchorSteel,
        AnchorBolt = PossibleAnchorSteel,
        AnchorBoltTable = PossibleAnchorSteel,
        AnchorResults = PossibleAnchorSteel,
        ANCHOR_IN_COMPRESSION = AnchorInCompression,
        AnchorBoltCompression = AnchorInCompression,
        BoltAnchorInComprTable = AnchorInCompression,
        BoltsAnchorCompression = AnchorInCompression,
        WELD = Weld,
        weld = Weld,
        WeldTable = Weld,
        WeldResults = Weld,
        WeldCan = Weld,
        ConcreteBlock = CrtShear,
        ConcreteBlockTable = CrtShear,
        ConcreteBlockNoDesign = CrtShear,
        glbl_concrete_block = CrtShear,
        TIMBER_BOLT = Timber,
        Wood_bolt = Timber,
        TimberBoltTable = Timber,
        BoltTimber = Timber,
        TBoltResults = Timber,
    }
}
