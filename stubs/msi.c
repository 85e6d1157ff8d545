/* Stand-in for Windows Installer's msi.dll: the installed products are the lines "{UpgradeCode} {ProductCode}" of the file $MSI_PRODUCTS */
#include <stdio.h>
#include <stdlib.h>

int MsiEnumRelatedProducts(const unsigned short *upgradeCode, int reserved, int index, unsigned short *productBuf)
{
    char upgrade[100], product[39];
    int result = 259;
    int i;
    FILE *file = fopen(getenv("MSI_PRODUCTS"), "r");

    while (file && result && fscanf(file, "%99s %38s", upgrade, product) == 2)
    {
        for (i = 0; upgrade[i] && upgrade[i] == upgradeCode[i]; i++)
        {
        }
        if (upgrade[i] == upgradeCode[i] && index-- == 0)
        {
            for (i = 0; (productBuf[i] = product[i]); i++)
            {
            }
            result = 0;
        }
    }
    if (file)
    {
        fclose(file);
    }
    return result;
}
