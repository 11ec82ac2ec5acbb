/*
 * Creates the three statistic tables in Up and drops them in Down. Payments and
 * CountableItemStatistics get an identity long Id as key, while SimpleStatistics has no Id and is
 * keyed by the pair of amount type and action, so it holds one row per pair.
 */
namespace Sellerix.PaymentStatistic.DAL.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class InitialCreate : DbMigration
    {
        public override void Up()
        {
            // ChangedAt is an int, matching the Unix seconds that CustomDate.Now gives; PrevValue
            // and CurrentValue are stored with the real store type.
            CreateTable(
                "dbo.CountableItemStatistics",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        UserId = c.Long(nullable: false),
                        BaseItemId = c.Short(nullable: false),
                        PrevValue = c.Double(nullable: false, storeType: "real"),
                        CurrentValue = c.Double(nullable: false, storeType: "real"),
                        ChangedAt = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.Payments",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        UserId = c.Long(nullable: false),
                        AmountType = c.Short(nullable: false),
                        PaymentType = c.Short(nullable: false),
                        Amount = c.Int(nullable: false),
                        Createad = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.SimpleStatistics",
                c => new
                    {
                        AmountType = c.Short(nullable: false),
                        Action = c.Byte(nullable: false),
                        Amount = c.Int(nullable: false),
                    })
                .PrimaryKey(t => new { t.AmountType, t.Action });
            
        }
        
        /// <summary>
        /// Tables are dropped in reverse order of creation; none has a foreign key, so nothing here
        /// forces that order.
        /// </summary>
        public override void Down()
        {
            DropTable("dbo.SimpleStatistics");
            DropTable("dbo.Payments");
            DropTable("dbo.CountableItemStatistics");
        }
    }
}
