namespace Domain.view
{
    public class ViewIngredienteDePedido
    {
    }
}
