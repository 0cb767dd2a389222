namespace JALNETRA.Services
{
}
