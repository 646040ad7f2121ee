/*
 * Deletes the Model row with the given ModelID; an unknown id deletes nothing.
 */
namespace EvreTix.BLL
{
    public class B_Model
    {
        public void DelModel(int modelId)
        {
            DBHelper.Scalar("delete from Model where ModelID=@p0", modelId);
        }
    }
}
