namespace Salar
{
    namespace Bois
    {

    }

} 
