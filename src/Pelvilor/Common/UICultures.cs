namespace Pelvilor.Common {
    // jazyk: https://www.loc.gov/standards/iso639-2/php/code_list.php
}
