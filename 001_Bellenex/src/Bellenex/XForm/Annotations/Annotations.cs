using System;
// ReSharper disable UnusedMember.Global
// ReSharper disable InconsistentNaming

namespace Bellenex.XForm.Annotations
{
    /// <summary>
    /// Indicates the condition type of the function parameter representing an assertion condition.
    /// </summary>
    public enum AssertionConditionType
    {
        IS_TRUE = 0,

        IS_FALSE = 1,

        IS_NULL = 2,

        IS_NOT_NULL = 3
    }

    /// <summary>
    /// Flags enum, so values are combined bitwise.
    /// </summary>
    [Flags]
    public enum CollectionAccessType
    {
        None = 0,
        Read = 1,
        ModifyExistingContent = 2,
        /// <summary>
        /// Includes ModifyExistingContent (2) plus 4, giving 6, so testing for either flag also
        /// matches it.
        /// </summary>
        UpdatedContent = ModifyExistingContent | 4
    }

    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        /// Combines Access, Assign and InstantiatedWithFixedConstructorSignature: 1|2|4 = 7.
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
        /// <summary>Only entity marked with attribute considered used</summary>
        Access = 1,
        /// <summary>Indicates implicit assignment to a member</summary>
        Assign = 2,
        /// <summary>
        /// Indicates implicit instantiation of a type with fixed constructor signature.
        /// That means any unused constructor parameters won't be reported as such.
        /// </summary>
        InstantiatedWithFixedConstructorSignature = 4,
        /// <summary>Indicates implicit instantiation of a type</summary>
        InstantiatedNoFixedConstructorSignature = 8
    }

    /// <summary>
    /// Specify what is considered used implicitly when marked
    /// </summary>
    [Flags]
	public enum ImplicitUseTargetFlags
	{
		/// <summary>
		/// Refers to Itself (1), so the default is the marked entity alone and not its members.
		/// </summary>
		Default = Itself,
		Itself = 1,
		/// <summary>Members of entity marked with attribute are considered used</summary>
		Members = 2,
		/// <summary> Entity marked with attribute and all its members considered used </summary>
		WithMembers = Itself | Members
	}

}
