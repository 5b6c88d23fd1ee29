/*
 * Opens the HR database through EF Core. The DbSets expose the tables that are queried directly,
 * and lookup entities such as Account or Bank enter the model through the configuration classes
 * applied in OnModelCreating. The context can be built with injected options. It can also be built
 * with no arguments, in which case OnConfiguring supplies SQL Server with the connection string
 * from AppConfiguration.
 */
using DAL.HR.Entities;
using DAL.HR.Entities.Attendance;
using DAL.HR.Entities.Chat;
using Microsoft.EntityFrameworkCore;

namespace DAL.HR.ApplicationContext
{
    /// <summary>
    /// The branch database. Every entity is mapped by its configuration class in this assembly.
    /// </summary>
    public class HRContext : DbContext
    {
        /// <summary>
        /// Building with no arguments leaves the provider unset, so OnConfiguring has to supply it.
        /// </summary>
        public HRContext()
        {
        }

        public HRContext(DbContextOptions<HRContext> options) : base(options)
        {
        }

        public DbSet<Closing> Closings { get; set; }
        public DbSet<ConfigParameter> ConfigParameters { get; set; }
        public DbSet<Employee> Employees { get; set; }
        public DbSet<EmployeesExtend> EmployeesExtends { get; set; }
        public DbSet<SocialInsurance> SocialInsurances { get; set; }
        public DbSet<SalaryDetail> SalaryDetails { get; set; }
        public DbSet<SalaryDetailOld> SalaryDetailsOld { get; set; }
        public DbSet<Promotion> Promotions { get; set; }
        public DbSet<Penalties> Penalties { get; set; }
        public DbSet<TimeSheet> TimeSheets { get; set; }
        public DbSet<UserModifyAttendance> UserModifyAttendances { get; set; }
        public DbSet<CloseAttendance> CloseAttendances { get; set; }
        public DbSet<CloseAttendanceDetail> CloseAttendanceDetails { get; set; }
        public DbSet<ChatRoom> ChatRooms { get; set; }
        public DbSet<ChatRoomMessage> ChatRoomMessages { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // The check keeps options that came through the other constructor. Only when no
            // provider has been configured does the context fall back to a new AppConfiguration's
            // SqlConnectionString.
            if (!optionsBuilder.IsConfigured)
                optionsBuilder.UseSqlServer(new AppConfiguration().SqlConnectionString);
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Applies each IEntityTypeConfiguration class in this assembly that has a
            // parameterless constructor, so a new configuration class is picked up without being
            // listed here.
            modelBuilder.ApplyConfigurationsFromAssembly(typeof(HRContext).Assembly);
        }
    }
}
