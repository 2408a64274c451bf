namespace be.cyladex.belvevik.forms
{
    /// <summary>
    /// The list types a FormList opens with.
    /// </summary>
    public enum EBelveVikMapping
    {
        /// <summary>
        /// The list that the New and Edit buttons of a function selector open.
        /// </summary>
        FormList = 0
    }
}
