using System;

namespace com.dranelio.charon
{
    /// <summary>
    /// Represents a row in the CH_FRAGMENTS_ASSOC table, i.e. an association between fragments and domains.
    /// </summary>
    public class FragmentAssociation
    {
        /// <summary>
        /// Gets the fragment linked to the domain.
        /// </summary>
        public Fragment Fragment { get; private set; }

        /// <summary>
        /// Gets the level in the hierarchy.
        /// </summary>
        public Int32 Level { get; private set; }


        /// <summary>
        /// Holds the given fragment instance without copying it.
        /// </summary>
        public FragmentAssociation(Fragment fragment, Int32 level)
        {
            this.Fragment = fragment;
            this.Level = level;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="source"></param>
        public FragmentAssociation(FragmentAssociation source)
        {
            // The fragment is copied, so the source must hold a non-null fragment.
            this.Fragment = new Fragment(source.Fragment);
            this.Level = source.Level;
        }
    }
}
