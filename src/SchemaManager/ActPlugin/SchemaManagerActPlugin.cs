/*
 * Shows the schema import dialog modally, then disposes it once it closes.
 */
namespace SchemaManager.ActPlugin
{
    public class SchemaManagerActPlugin
    {
        public void RunImporter()
        {
            using (ImportSchemaForm importForm = new ImportSchemaForm())
            {
                importForm.ShowDialog();
            }
        }
    }
}
