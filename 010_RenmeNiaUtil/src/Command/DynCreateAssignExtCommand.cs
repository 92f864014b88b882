/*
 * Builds a diagram-attachment create command from two types alone, through the parameterless base
 * constructor, so ArgItem, Item and IDStereo keep their defaults.
 */
namespace RenmeNia.Util.Command
{
   public class DynCreateAssignExtCommand : DynCreateExtCommand
   {
      public DynCreateAssignExtCommand(System.Type vOclPres, System.Type vOclModel)
      {
         LabelTitle = Nls.NlsMenu.DiagramAttachment;
         VOclPres = vOclPres;
         VOclModel = vOclModel;
         SmallImageSource = LargeImageSource = new System.Windows.Media.Imaging.BitmapImage(
            new System.Uri("pack://application:,,,/RenmeNia.Util;component/Command/images/DiaAttachment_16.png"));
      }
   }
}
