/*
 * Maps promotions to dbo.Promotions keyed by PromotionCode and declares every relationship
 * explicitly. The promoted employee is a plain many-to-one link. Location, section, position,
 * level and grade each come as an Old and New pair aimed at the same lookup type, and convention
 * alone could not split such a pair into two foreign keys.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.Personal
{
    /// <summary>
    /// Promotions, their salary snapshot lines and the Old/New lookups, each navigated through
    /// its own code column.
    /// </summary>
    public class PromotionConfig : IEntityTypeConfiguration<Promotion>
    {
        public void Configure(EntityTypeBuilder<Promotion> builder)
        {
            builder.ToTable("Promotions", DatabaseSettingsFields.Schema_dbo);
            builder.HasKey(e => e.PromotionCode);

            // One promotion has many SalaryDetailOld lines, joined on their PromotionCode;
            // SalaryDetailOldConfig maps the same rows to Salary_DetailsOld.
            builder.HasMany(e => e.SalaryDetailOlds).WithOne().HasForeignKey(e => e.PromotionCode);
            builder.HasOne(e => e.EmployeeCodeNavigation).WithMany().HasForeignKey(e => e.EmployeeCode);
            // The location, section, position and level keys drop the Code suffix that their
            // navigation names carry.
            builder.HasOne(e => e.OldLocationCodeNavigation).WithMany().HasForeignKey(e => e.OldLocation);
            builder.HasOne(e => e.NewLocationCodeNavigation).WithMany().HasForeignKey(e => e.NewLocation);
            builder.HasOne(e => e.OldSectionCodeNavigation).WithMany().HasForeignKey(e => e.OldSection);
            builder.HasOne(e => e.NewSectionCodeNavigation).WithMany().HasForeignKey(e => e.NewSection);
            builder.HasOne(e => e.OldPositionCodeNavigation).WithMany().HasForeignKey(e => e.OldPosition);
            builder.HasOne(e => e.NewPositionCodeNavigation).WithMany().HasForeignKey(e => e.NewPosition);
            builder.HasOne(e => e.OldLevelCodeNavigation).WithMany().HasForeignKey(e => e.OldLevel);
            builder.HasOne(e => e.NewLevelCodeNavigation).WithMany().HasForeignKey(e => e.NewLevel);
            // The grade keys, unlike the pairs above, keep the Code suffix.
            builder.HasOne(e => e.OldEmployeeGradeCodeNavigation).WithMany().HasForeignKey(e => e.OldEmployeeGradeCode);
            builder.HasOne(e => e.NewEmployeeGradeCodeNavigation).WithMany().HasForeignKey(e => e.NewEmployeeGradeCode);

            builder.OwnsAudit();
        }
    }
}
