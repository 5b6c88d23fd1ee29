namespace DAL.HR.Entities;

/// <summary>
/// Owned audit stamp (same columns as Audit) whose user codes also navigate to the creating and
/// modifying SecurityUser. Used by Penalties and LeaveTransaction.
/// </summary>
public class AuditNavigation
{
    public int CreatedBy { get; set; }
    public DateTime CreationDate { get; set; }
    public int? ModifiedBy { get; set; }
    public DateTime? ModificationDate { get; set; }

    public virtual SecurityUser CreatorUserCodeNavigation { get; set; }
    public virtual SecurityUser ModifierUserCodeNavigation { get; set; }
}
