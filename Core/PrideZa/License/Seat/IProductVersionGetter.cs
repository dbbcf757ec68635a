namespace PrideZa.License.Seat
{
    public interface IProductVersionGetter
    {
        ProductMajorVersion GetProductMajorVersion();
    }
}
