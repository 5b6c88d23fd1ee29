/*
 * Maps ChatRoomMessage to the dbo ChatRoomMessages table, linking each message to its chat room
 * and its sender, with SentAt required and ReadAt nullable.
 */
using DAL.HR.Entities.Chat;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.Global;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.Chat
{
    public class ChatRoomMessageConfig : IEntityTypeConfiguration<ChatRoomMessage>
    {
        public void Configure(EntityTypeBuilder<ChatRoomMessage> builder)
        {
            builder.ToTable("ChatRoomMessages", DatabaseSettingsFields.Schema_dbo);

            builder.HasKey(e => e.ChatRoomMessageCode);

            builder.Property(c => c.ChatRoomCode).IsRequired();
            builder.Property(c => c.SenderCode).IsRequired();
            // Text has no max length, so for a string property SQL Server gets an nvarchar(max)
            // column.
            builder.Property(c => c.Text).IsRequired();
            builder.Property(c => c.SentAt).IsRequired().HasColumnType(PropertiesDataTypeSQL.DataTypeDateTime);
            builder.Property(c => c.ReadAt).IsRequired(false).HasColumnType(PropertiesDataTypeSQL.DataTypeDateTime);

            // With NoAction on both links, a chat room or sender that still has messages cannot be
            // deleted until those messages are removed first.
            builder.HasOne(d => d.ChatRoom)
                .WithMany(p => p.ChatRoomMessages)
                .HasForeignKey(d => d.ChatRoomCode)
                .OnDelete(DeleteBehavior.NoAction);

            builder.HasOne(d => d.Sender)
                .WithMany(p => p.ChatRoomMessageSenders)
                .HasForeignKey(d => d.SenderCode)
                .OnDelete(DeleteBehavior.NoAction);
        }
    }
}
