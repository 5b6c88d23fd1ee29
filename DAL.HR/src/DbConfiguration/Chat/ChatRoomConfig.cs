/*
 * Maps ChatRoom to the dbo ChatRooms table as a pairing of two required partners, each a separate
 * foreign key to the entity that exposes ChatRoomPartner1s and ChatRoomPartner2s.
 */
using DAL.HR.Entities.Chat;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.Chat
{
    public class ChatRoomConfig : IEntityTypeConfiguration<ChatRoom>
    {
        public void Configure(EntityTypeBuilder<ChatRoom> builder)
        {
            builder.ToTable("ChatRooms", DatabaseSettingsFields.Schema_dbo);

            builder.HasKey(e => e.ChatRoomCode);

            builder.Property(c => c.Partner1Code).IsRequired();
            builder.Property(c => c.Partner2Code).IsRequired();

            // Two relationships to one principal type need NoAction because SQL Server rejects
            // multiple cascade paths; deleting a partner that still has rooms fails until those
            // rooms are removed.
            builder.HasOne(d => d.Partner1)
                .WithMany(p => p.ChatRoomPartner1s)
                .HasForeignKey(d => d.Partner1Code)
                .OnDelete(DeleteBehavior.NoAction);

            builder.HasOne(d => d.Partner2)
                .WithMany(p => p.ChatRoomPartner2s)
                .HasForeignKey(d => d.Partner2Code)
                .OnDelete(DeleteBehavior.NoAction);
        }
    }
}
