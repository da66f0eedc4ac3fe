/*
 * Entity Framework context that exposes one DbSet per mapped table. Callers create an instance,
 * query or add through these sets, then call SaveChanges to write changes. It is database-first:
 * the mapping comes from the configuration named NDVEntities1 rather than from these classes, so
 * that connection string must exist in the configuration file.
 */
namespace NDV.Models
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    
    public partial class NDVEntities1 : DbContext
    {
        /// <summary>
        /// With the name= form, EF looks the text up only in configuration and never treats it as a
        /// database name.
        /// </summary>
        public NDVEntities1()
            : base("name=NDVEntities1")
        {
        }
    
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Refuses to build a model from the classes by convention, so the mapping must come
            // from the model referenced by the connection string.
            throw new UnintentionalCodeFirstException();
        }
    
    	/// <summary>
    	/// The sets are virtual, so a subclass or mocking library can substitute them.
    	/// </summary>
    	public virtual DbSet<Area> Areas { get; set; }
        public virtual DbSet<District> Districts { get; set; }
        public virtual DbSet<Education_Fields> Education_Fields { get; set; }
        public virtual DbSet<Eucation> Eucations { get; set; }
        public virtual DbSet<File> Files { get; set; }
        public virtual DbSet<Literacy> Literacies { get; set; }
        public virtual DbSet<Mother_Language> Mother_Language { get; set; }
        public virtual DbSet<Population> Populations { get; set; }
        public virtual DbSet<Post> Posts { get; set; }
        public virtual DbSet<Province> Provinces { get; set; }
        public virtual DbSet<Read_Holly_Book> Read_Holly_Book { get; set; }
        public virtual DbSet<Verification> Verifications { get; set; }
        public virtual DbSet<UserMessage> UserMessages { get; set; }
        public virtual DbSet<User_Info> User_Info { get; set; }
        public virtual DbSet<Tehsil> Tehsils { get; set; }
        public virtual DbSet<Town> Towns { get; set; }
        public virtual DbSet<Union_Council> Union_Council { get; set; }
        public virtual DbSet<Value> Values { get; set; }
        public virtual DbSet<Problem_Post> Problem_Post { get; set; }
        public virtual DbSet<Coment> Coments { get; set; }
        public virtual DbSet<Attribute> Attributes { get; set; }
        public virtual DbSet<Attribute_Info> Attribute_Info { get; set; }
        public virtual DbSet<Location> Locations { get; set; }
        public virtual DbSet<Multi_Value> Multi_Value { get; set; }
        public virtual DbSet<Scenerio> Scenerios { get; set; }
    }
}
