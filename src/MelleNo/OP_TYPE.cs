namespace MelleNo
{
    /// <summary>
    /// What a data operation or a form does: add, change, remove, or take in imported rows.
    /// </summary>
    public enum OP_TYPE
    {
        INSERT,
        UPDATE,
        DELETE,
        IMPORT
    }
}
