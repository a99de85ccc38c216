namespace Intel.DAL.Common.BinaryUtilities
{
    /// <summary>
	/// This class defines settings used by IndexList factory when trying to create a new IndexList.
	/// </summary>
    [System.Serializable]
    public class IndexListFactorySettings
    {
        /// <summary>
        /// Preferred IndexSize
        /// </summary>
        public EIndexListFactoryIndexSize IndexSize;

        /// <summary>
        /// Preferred side if both side are specified
        /// </summary>
        public EIndexListFactorySide Side;

        /// <summary>
        /// Whether exceptions should be suppressed
        /// </summary>
        public bool SuppressExceptions;

        /// <summary>
        /// Whether certain internal indexlist classes should be used instead of the general ones
        /// Non modifiable IndexList classes, for example, are faster and use less memory
        /// </summary>
        public bool OptimizeWithNonModifiableCreations;

        /// <summary>
        /// Default constructor
        /// </summary>
        public IndexListFactorySettings()
        {
            // Parameterless instances prefer no index size or side; the enum's Auto and Default
            // values are what they carry.
            IndexSize = EIndexListFactoryIndexSize.Auto;
            Side = EIndexListFactorySide.Default;

            // Off by default, so exceptions surface and the general IndexList classes are used
            // unless a caller opts in.
            SuppressExceptions = false;
            OptimizeWithNonModifiableCreations = false;
        }

        /// <summary>
        /// Assigning-like constructor
        /// </summary>
        /// <param name="size"></param>
        /// <param name="side"></param>
        /// <param name="suppressExceptions"></param>
        /// <param name="optimize"></param>
        public IndexListFactorySettings(EIndexListFactoryIndexSize size, EIndexListFactorySide side, bool suppressExceptions, bool optimize)
        {
            // Arguments are stored as given; no size and side combination is checked here.
            IndexSize = size;
            Side = side;

            // optimize sets OptimizeWithNonModifiableCreations; all fields stay public and can
            // change after construction.
            SuppressExceptions = suppressExceptions;
            OptimizeWithNonModifiableCreations = optimize;
        }
    }
}
