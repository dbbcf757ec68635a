/*
 * Supplies a fixed table of Guid constants, one per named entry, each in its own public static
 * field built once from a hyphenated string literal when the type is initialized. Nothing here
 * computes anything or keeps other state; callers only read the values. Guid is a struct, so every
 * read yields a copy that compares by value, and two fields given the same literal could not be
 * told apart. The 124 fields fall into shape groups and form 62 pairs: every name without the
 * ZDown suffix is matched by a field with that suffix added.
 */
namespace SyneLin.WsLibCssService
{
    /// <summary>
    /// As a static class it cannot be instantiated or inherited. With no explicit static
    /// constructor, all fields are set by one type initializer, in textual order, at some point
    /// before the first field is read. A new literal must be 32 hex digits in the 8-4-4-4-12
    /// hyphenated form. If any literal fails to parse, Guid(string) throws FormatException, which
    /// surfaces as TypeInitializationException on that first read and leaves every field in the
    /// class unreadable afterwards.
    /// </summary>
    public static class ReinfSectItem_GUID
    {
        /// <summary>
        /// Eight Rect-prefixed entries. The next block repeats these eight names in the same order
        /// with ZDown appended, so the entry at position n here pairs with position n there:
        /// RectBeam2Cut with RectBeam2CutZDown, and RectBeam4CutNonUniform with
        /// RectBeam4CutNonUniformZDown.
        /// </summary>
        public static System.Guid RectBeam2Cut = new System.Guid("9559aebf-0261-478b-9051-d380df3d4ac9");
        public static System.Guid RectBeam4Cut = new System.Guid("983332d6-43b7-442c-8ec4-89a38e79b67e");
        public static System.Guid RectHollow2Cut = new System.Guid("6ac95ce5-ea24-4bbf-abf4-68b50c38878c");
        public static System.Guid RectColumn2Cut = new System.Guid("db07db4b-f011-4715-8ccc-c1220d97cf69");
        public static System.Guid RectColumn2CutDist = new System.Guid("5668af6b-cdf7-434c-8f84-e3840ef1ed5c");
        public static System.Guid RectColumn2CutNearCorner = new System.Guid("064e7b71-c316-494a-a41d-8c7d71d9c7bb");
        public static System.Guid RectBeam2CutNonUniform = new System.Guid("12a92c0b-d2a1-4ecd-9cbb-7b43a91ac465");
        public static System.Guid RectBeam4CutNonUniform = new System.Guid("0774d111-a0fd-411b-971c-a7f50be5d386");

        /// <summary>
        /// These are the ZDown twins of the eight entries above, kept in matching order. Adding a
        /// variant to one block without adding it to the other would break the one-to-one pairing
        /// that holds across the whole class.
        /// </summary>
        public static System.Guid RectBeam2CutZDown = new System.Guid("33498dc0-7982-4a95-997c-bf8e2f080690");
        public static System.Guid RectBeam4CutZDown = new System.Guid("f91bd343-2907-46e2-ad48-fb9c0cd7561f");
        public static System.Guid RectHollow2CutZDown = new System.Guid("77977c27-6f3c-4924-8908-3c502c552b2b");
        public static System.Guid RectColumn2CutZDown = new System.Guid("0310210c-7015-4afc-bf11-92c3cf0b5700");
        public static System.Guid RectColumn2CutDistZDown = new System.Guid("0034b505-9357-43c9-ada2-ddd20f6aa792");
        public static System.Guid RectColumn2CutNearCornerZDown = new System.Guid("cdafd332-90d9-4bb1-b807-d1084f05ef12");
        public static System.Guid RectBeam2CutNonUniformZDown = new System.Guid("5ba5aab8-21d9-4234-96d4-7e4e6ade87f3");
        public static System.Guid RectBeam4CutNonUniformZDown = new System.Guid("d6969dba-3e74-4a4b-bc98-1e92f07f10eb");


        /// <summary>
        /// Three RectBeamSlab entries, each followed at once by its ZDown twin rather than gathered
        /// into a separate block as above. Only the values matter, so declaration order changes no
        /// Guid.
        /// </summary>
        public static System.Guid RectBeamSlabDist = new System.Guid("c976c887-7b32-4308-a98f-8b47740948fb");
        public static System.Guid RectBeamSlabDistZDown = new System.Guid("4c8dd039-71e8-42fc-abd5-1ca9451c1b31");
        public static System.Guid RectBeamSlabNumber = new System.Guid("087c0869-77ac-4930-8ee5-3ece972792df");
        public static System.Guid RectBeamSlabNumberZDown = new System.Guid("0d41a1a0-281b-4e2d-aab1-1c99d21f78bd");
        public static System.Guid RectBeamSlabDistWithAdd = new System.Guid("3731841c-fb97-4810-a8af-d77e28aaead3");
        public static System.Guid RectBeamSlabDistWithAddZDown = new System.Guid("ed06c083-55f6-4b13-8acb-eba394b5b7fa");


        /// <summary>
        /// Four entries: a base name and a Neg variant, each followed by its ZDown twin. Unlike the
        /// groups around them, these names carry the ReinfSect prefix.
        /// </summary>
        public static System.Guid ReinfSectSlabOnTrapezoidSheet = new System.Guid("7c198fbd-6fce-4c2e-bba5-b3b3f4bdaca9");
        public static System.Guid ReinfSectSlabOnTrapezoidSheetZDown = new System.Guid("308f6982-02a8-484f-9a2c-1899f48aea41");
        public static System.Guid ReinfSectSlabOnTrapezoidSheetNeg = new System.Guid("cea09ae9-216e-41ec-ba81-f6b58fd1cd65");
        public static System.Guid ReinfSectSlabOnTrapezoidSheetNegZDown = new System.Guid("f066a4ba-3219-4dc7-8919-490b1018accd");


        /// <summary>
        /// Four TSect entries. Where other shape groups start with a 2Cut name, this one starts
        /// with TSectSimple, then goes on to 4Cut and the two NonUniform forms.
        /// </summary>
        public static System.Guid TSectSimple = new System.Guid("8733207e-d39d-4a09-ab85-5c6c2ca02c24");
        public static System.Guid TSect4Cut = new System.Guid("c4f85a9b-6735-4637-9f34-4d5c9b452f07");
        public static System.Guid TSect2CutNonUniform = new System.Guid("fd993508-c12f-4602-9c81-c1182b9aec64");
        public static System.Guid TSect4CutNonUniform = new System.Guid("9a2562f9-934f-40e0-8fea-e05ada78e43e");

        /// <summary>
        /// ZDown twins of the four entries above, in the same order.
        /// </summary>
        public static System.Guid TSectSimpleZDown = new System.Guid("d155f55c-8944-4d5e-99c0-e3d3f0581e90");
        public static System.Guid TSect4CutZDown = new System.Guid("13d3d7b2-4309-4e7c-8396-181cc67085db");
        public static System.Guid TSect2CutNonUniformZDown = new System.Guid("b85f4da5-1647-450b-b1db-0f625a2643df");
        public static System.Guid TSect4CutNonUniformZDown = new System.Guid("b09d29a7-0d0b-4d63-8828-88ac1ace760d");
        /// <summary>
        /// HaunchFlange and HaunchWall variants of TSect. Each subgroup lists 2Cut and
        /// 2CutNonUniform, then the ZDown form of each, giving four fields per subgroup and eight
        /// in all.
        /// </summary>
        public static System.Guid TSectHaunchFlange2Cut = new System.Guid("ce8dc3fc-b9cd-4498-9dd8-1e615bc8137c");
        public static System.Guid TSectHaunchFlange2CutNonUniform = new System.Guid("01c885f3-c8cb-41cf-9b70-a5928acad008");
        public static System.Guid TSectHaunchFlange2CutZDown = new System.Guid("58394253-715d-414a-8d5f-47907e30ac66");
        public static System.Guid TSectHaunchFlange2CutNonUniformZDown = new System.Guid("7142fa25-8319-4c26-8c62-c090642733e6");
        public static System.Guid TSectHaunchWall2Cut = new System.Guid("dfe8e404-2a0f-48fe-9c6e-36d3dec7dc4b");
        public static System.Guid TSectHaunchWall2CutNonUniform = new System.Guid("9687ac55-5b1c-40e2-84df-b3e33c16ded7");
        public static System.Guid TSectHaunchWall2CutZDown = new System.Guid("4c837e36-3725-448b-81b6-d4ab37006fd2");
        public static System.Guid TSectHaunchWall2CutNonUniformZDown = new System.Guid("13214d2f-3a11-4fd6-96a6-8546559bced6");

        /// <summary>
        /// Eight TSectRev entries: the four combinations of 2Cut or 4Cut, plain or NonUniform,
        /// followed by their ZDown twins in the same order.
        /// </summary>
        public static System.Guid TSectRev2Cut = new System.Guid("5ee5d6a5-b1f0-41a0-9b35-1cbf442041b7");
        public static System.Guid TSectRev4Cut = new System.Guid("169dccaa-a364-488b-b6dd-59fdf2ecd975");
        public static System.Guid TSectRev2CutNonUniform = new System.Guid("75409132-e671-4271-8318-87c35c45db10");
        public static System.Guid TSectRev4CutNonUniform = new System.Guid("c93463c4-9919-4e18-8f3f-46372f65a31c");
        public static System.Guid TSectRev2CutZDown = new System.Guid("41736b6c-b2ce-4b57-8c67-42b607c91da0");
        public static System.Guid TSectRev4CutZDown = new System.Guid("cacfc09e-4be3-47f5-9f77-1876ffd6138d");
        public static System.Guid TSectRev2CutNonUniformZDown = new System.Guid("35acfbd4-f543-4c03-a83e-4207b23ae75a");
        public static System.Guid TSectRev4CutNonUniformZDown = new System.Guid("8701cb0a-7e54-4685-94cb-809700909fa3");

        /// <summary>
        /// TSectRev counterparts of the earlier haunch block, with the same four-field layout for
        /// HaunchFlange and for HaunchWall.
        /// </summary>
        public static System.Guid TSectRevHaunchFlange2Cut = new System.Guid("4dfb8322-73e5-4b88-acf2-66f29a269d6c");
        public static System.Guid TSectRevHaunchFlange2CutNonUniform = new System.Guid("4ae2d703-3f11-4afd-8307-16675e142623");
        public static System.Guid TSectRevHaunchFlange2CutZDown = new System.Guid("2e6af64e-7dff-4ba5-85c5-8ce93e337156");
        public static System.Guid TSectRevHaunchFlange2CutNonUniformZDown = new System.Guid("202e6d2e-0ef7-4ec0-9153-2b432ba8aede");
        public static System.Guid TSectRevHaunchWall2Cut = new System.Guid("8671f02b-5a0d-4f15-a69c-239864dd4f14");
        public static System.Guid TSectRevHaunchWall2CutNonUniform = new System.Guid("8b3e8a56-fcc4-4036-a234-4b4b88a98444");
        public static System.Guid TSectRevHaunchWall2CutZDown = new System.Guid("9473ec8e-7fbd-4f46-80a1-b94ecceefea2");
        public static System.Guid TSectRevHaunchWall2CutNonUniformZDown = new System.Guid("c0c625b3-c93b-44af-97dc-c33f2efaea0a");

        /// <summary>
        /// TChamfer1Sect2Cut with its VarB, NonUniform and VarBNonUniform forms, then the four
        /// ZDown twins in that order. Only this chamfer group has VarB variants.
        /// </summary>
        public static System.Guid TChamfer1Sect2Cut = new System.Guid("0208b767-ffb9-4cdf-bc47-143a969ffd7a");
        public static System.Guid TChamfer1Sect2CutVarB = new System.Guid("6d2c2f29-6965-401c-8834-b74d7be661f2");
        public static System.Guid TChamfer1Sect2CutNonUniform = new System.Guid("6a5e820c-2770-4392-aa75-d7dd8d9c8c3c");
        public static System.Guid TChamfer1Sect2CutVarBNonUniform = new System.Guid("d7e84190-e0fc-4a1d-9bea-4dff44e18d0d");
        public static System.Guid TChamfer1Sect2CutZDown = new System.Guid("96c04438-e851-476d-b5e3-90fa5478689e");
        public static System.Guid TChamfer1Sect2CutVarBZDown = new System.Guid("28ab003e-b1f3-4e00-b17a-e9f64b3f5ede");
        public static System.Guid TChamfer1Sect2CutNonUniformZDown = new System.Guid("baa2c406-a0fd-460f-978b-f3670919f5d6");
        public static System.Guid TChamfer1Sect2CutVarBNonUniformZDown = new System.Guid("d3c53780-7908-4c09-874c-cec72dc6f7c9");
        /// <summary>
        /// TChamfer2Sect2Cut has no VarB forms, so it has four fields: the base, NonUniform, and
        /// the ZDown twin of each.
        /// </summary>
        public static System.Guid TChamfer2Sect2Cut = new System.Guid("f1db4eec-13fe-433b-9996-c027a45c476e");
        public static System.Guid TChamfer2Sect2CutNonUniform = new System.Guid("a49ded52-4783-44c0-b08b-fdec3993b0b3");
        public static System.Guid TChamfer2Sect2CutZDown = new System.Guid("575650ee-c92a-4163-9eda-c08cd9e12463");
        public static System.Guid TChamfer2Sect2CutNonUniformZDown = new System.Guid("182e87be-3cc3-4f76-b078-a86bf59ddb47");


        /// <summary>
        /// TTSect appears only in 4Cut forms: the base and NonUniform, each with a ZDown twin.
        /// </summary>
        public static System.Guid TTSect4Cut = new System.Guid("1ad3c595-7e1d-46df-bf00-bdfce3c3ff23");
        public static System.Guid TTSect4CutNonUniform = new System.Guid("72f4c68e-bcf5-4392-9931-109eb7ad328b");
        public static System.Guid TTSect4CutZDown = new System.Guid("d72eb893-dd7f-49ec-ae5c-9dec58fc42d2");
        public static System.Guid TTSect4CutNonUniformZDown = new System.Guid("b35d8636-7fd6-43d4-8cac-bac3f21df6c4");

        /// <summary>
        /// Eight ISect entries laid out like the TSectRev block: 2Cut and 4Cut, plain and
        /// NonUniform, then the four ZDown twins.
        /// </summary>
        public static System.Guid ISect2Cut = new System.Guid("c21cf49c-495e-4cd2-99ff-90e1689ccfed");
        public static System.Guid ISect4Cut = new System.Guid("05b0ec82-e637-4028-838e-ddb771f4efe5");
        public static System.Guid ISect2CutNonUniform = new System.Guid("ccb2f9fd-0a54-469e-96b9-850bd02602f0");
        public static System.Guid ISect4CutNonUniform = new System.Guid("4d485705-364d-4bc2-8316-aa6bf83771e4");
        public static System.Guid ISect2CutZDown = new System.Guid("06d09e35-c881-4a03-a0b7-4b0fea11a5c3");
        public static System.Guid ISect4CutZDown = new System.Guid("1ec24b92-83d4-40b6-8a64-f6e660fc4b7d");
        public static System.Guid ISect2CutNonUniformZDown = new System.Guid("536ad7de-0f0f-44f3-bb9b-c1b279e1ea40");
        public static System.Guid ISect4CutNonUniformZDown = new System.Guid("fbdef54a-6ac6-4dae-875b-02e7a732d62f");
        /// <summary>
        /// ISect has a HaunchFlange subgroup but no HaunchWall one, unlike TSect and TSectRev,
        /// which have both.
        /// </summary>
        public static System.Guid ISectHaunchFlange2Cut = new System.Guid("8f1f1e9c-7bb2-4b28-a46f-cd419c0887e0");
        public static System.Guid ISectHaunchFlange2CutNonUniform = new System.Guid("fb32a90d-5384-42ae-b058-4b117c43acb7");
        public static System.Guid ISectHaunchFlange2CutZDown = new System.Guid("608f9c0f-3ba4-4fc7-9115-79f43f627744");
        public static System.Guid ISectHaunchFlange2CutNonUniformZDown = new System.Guid("890985d5-719c-4b00-b36d-ebbf4c960153");

        /// <summary>
        /// Two O-prefixed entries with no NonUniform forms; their ZDown twins follow directly in
        /// the same order.
        /// </summary>
        public static System.Guid OSect2Cut = new System.Guid("6b048b36-f454-4b2e-8354-5afd095ca37a");
        public static System.Guid OHollowShapeColumn2Cut = new System.Guid("74e7efab-90f3-4247-8cb4-d029bb26daf3");
        public static System.Guid OSect2CutZDown = new System.Guid("9855b3f8-61ef-4177-9b47-dbfa280a4084");
        public static System.Guid OHollowShapeColumn2CutZDown = new System.Guid("49b988ff-dd6b-4803-8c59-cceb5c3c0618");

        /// <summary>
        /// The smallest group: a single Oval entry and its ZDown twin.
        /// </summary>
        public static System.Guid OvalShapeColumn2Cut = new System.Guid("3f48a70f-8180-4d7b-8da7-88c3c2b55965");
        public static System.Guid OvalShapeColumn2CutZDown = new System.Guid("fced0d43-1cfa-4fb0-8959-8b54c8896b91");

        /// <summary>
        /// Sixteen LShape entries: four orientations, always listed as RightDown, RightUp,
        /// LeftDown, LeftUp, in four blocks of four for the forms 2Cut, 2CutNonUniform, 2CutZDown
        /// and 2CutNonUniformZDown.
        /// </summary>
        public static System.Guid LShapeRightDown2Cut = new System.Guid("cdb56c80-7b45-4309-97de-879d8c758ea4");
        public static System.Guid LShapeRightUp2Cut = new System.Guid("fa8d24de-6fe5-4e9e-bc55-f073146af62c");
        public static System.Guid LShapeLeftDown2Cut = new System.Guid("476a86ad-9ab3-47ac-a733-5623fc1951b3");
        public static System.Guid LShapeLeftUp2Cut = new System.Guid("5f9a3316-252e-47a1-a32b-b3094c35d823");
        public static System.Guid LShapeRightDown2CutNonUniform = new System.Guid("7237b4ee-ae5d-4684-9f5b-1a16c05b4626");
        public static System.Guid LShapeRightUp2CutNonUniform = new System.Guid("10b4acb4-ef99-4d3e-8271-8b9743af4ce7");
        public static System.Guid LShapeLeftDown2CutNonUniform = new System.Guid("d8dc09d9-8ba3-4295-a416-3006f4d91abd");
        public static System.Guid LShapeLeftUp2CutNonUniform = new System.Guid("45fd530c-0c34-4da9-8e61-cd0b92a3bced");
        public static System.Guid LShapeRightDown2CutZDown = new System.Guid("f5c58f23-a76f-489e-9515-d85998afdb70");
        public static System.Guid LShapeRightUp2CutZDown = new System.Guid("096fd064-ae1a-4fe5-9118-940417ba8fe3");
        public static System.Guid LShapeLeftDown2CutZDown = new System.Guid("a5d73928-8460-4956-8e11-6e68511191df");
        public static System.Guid LShapeLeftUp2CutZDown = new System.Guid("8b5522ef-5393-4b93-83f3-ff6dae3f1b0f");
        public static System.Guid LShapeRightDown2CutNonUniformZDown = new System.Guid("053f45b5-fdae-446d-96c4-32ee5c3f3b84");
        public static System.Guid LShapeRightUp2CutNonUniformZDown = new System.Guid("2c8f597e-8893-45c4-a6d4-0b98d99304ce");
        public static System.Guid LShapeLeftDown2CutNonUniformZDown = new System.Guid("6f4e5108-b132-4534-8793-aa5eceac482d");
        public static System.Guid LShapeLeftUp2CutNonUniformZDown = new System.Guid("4040fcfa-48a8-46d1-8262-931e6fa58c79");

        /// <summary>
        /// The trapezoid, SShape and ZShape groups share one layout: 2Cut, 2CutNonUniform, and the
        /// ZDown twin of each.
        /// </summary>
        public static System.Guid TrapezoidShape2Cut = new System.Guid("07d65e56-2ccf-453f-8c6b-343b1469f784");
        public static System.Guid TrapezoidShape2CutNonUniform = new System.Guid("bae41332-120b-4574-bb3d-1ceb9f59008e");
        public static System.Guid TrapezoidShape2CutZDown = new System.Guid("9b809c3c-29b0-4bd0-be80-5ab711ed0457");
        public static System.Guid TrapezoidShape2CutNonUniformZDown = new System.Guid("78688f74-8594-4250-9eaa-23765d1052cd");

        /// <summary>
        /// Same four-field layout as the trapezoid group above.
        /// </summary>
        public static System.Guid SShape2Cut = new System.Guid("8b7b93d3-9f42-4e48-9c4f-4a6abf7795fa");
        public static System.Guid SShape2CutNonUniform = new System.Guid("61c92266-4af7-4cd6-9eb8-6c992180bb7a");
        public static System.Guid SShape2CutZDown = new System.Guid("0363a141-c31e-4453-baed-2d13a83e72df");
        public static System.Guid SShape2CutNonUniformZDown = new System.Guid("a7540597-47c0-48a4-b2ba-37a73b5b31a1");

        /// <summary>
        /// Same layout again. Here the leading Z is part of the shape name, and only the trailing
        /// ZDown marks the twin.
        /// </summary>
        public static System.Guid ZShape2Cut = new System.Guid("3b034525-db30-435b-b3df-529d9dac5ecb");
        public static System.Guid ZShape2CutNonUniform = new System.Guid("f39f4c95-df62-41da-86b9-f9ceb8401506");
        public static System.Guid ZShape2CutZDown = new System.Guid("abbfc8b6-3d6a-4663-8bbb-1a9729215a1a");
        public static System.Guid ZShape2CutNonUniformZDown = new System.Guid("54e83d2d-0331-47a1-8c49-ec4365b83266");

        /// <summary>
        /// Unlike the other groups named after shapes, UShape appears only in 4Cut form: the base,
        /// NonUniform, and the ZDown twin of each.
        /// </summary>
        public static System.Guid UShape4Cut = new System.Guid("bd54b520-b54f-4836-8cee-f91caf5c4f1e");
        public static System.Guid UShape4CutNonUniform = new System.Guid("064c470a-5e27-4e6c-89dc-0562b9262a08");
        public static System.Guid UShape4CutZDown = new System.Guid("2f185d9f-8c6c-417c-82c6-7e76afc235c9");
        public static System.Guid UShape4CutNonUniformZDown = new System.Guid("f3e98e25-de62-4dd8-b158-9d2502cf8766");

    }

}
