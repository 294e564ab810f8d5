/// <summary>
/// Callback interface that receives an ActionEvent through its action method.
/// </summary>
public interface ActionListener
{
    void action(ActionEvent e);
}
